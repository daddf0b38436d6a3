/*
 * Keeps the object active only when cenasAparece contains the cena value stored in PlayerPrefs. A
 * match stops the search, and an empty list leaves the object as it is.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.Advertisements;


public class objeto_aparece_cena : MonoBehaviour {

	public int[] cenasAparece;

	public void Awake () {

		for (int c = 0; c < cenasAparece.Length; c++) {
			if (cenasAparece[c] != PlayerPrefs.GetInt("cena", -1)) {
				//NÃO CARREGA
				this.gameObject.SetActive(false);
			}else {
				//CARREGA
				gameObject.SetActive(true);
				break;
			}
		}
	}


}

/*
 * Fills the mission buttons from a soNiveis asset, enabling those up to the player's last unlocked
 * mission. The chosen mission is started by storing a scene index in PlayerPrefs and loading one
 * of two scenes.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class menujobselect : MonoBehaviour {
	public Button[] btMissoes;
	public GameObject loadingPanel;
	public soNiveis meusNiveis;

	// Use this for initialization
	public void Start () {
		if (meusNiveis == null) {
			meusNiveis = ScriptableObject.CreateInstance<soNiveis>();
		}
		if (btMissoes != null) {
			for (int c = 0; c < btMissoes.Length; c++) {
				if (c < meusNiveis.missoes.Length) {
					if (c <= controlaDadosJogador.instance.getUltimaMissao()) {
						btMissoes[c].interactable = true;
					}else {
						btMissoes[c].interactable = false;
					}

					btMissoes[c].GetComponentInChildren<Text>().text = meusNiveis.missoes[c];
				}else {
					btMissoes[c].interactable = false;

					btMissoes[c].GetComponentInChildren<Text>().text = "Not Available";
				}
			}
		}
	}

	public void voltarMenu(){

		System.GC.Collect();
		SceneManager.LoadSceneAsync("menu");
	}

	public void missao (int missao) {
		System.GC.Collect();
		loadingPanel.SetActive(true);
		// Missions 1 to 6 load cena1 with the number unchanged. Higher ones load cena7 with six
		// subtracted, so mission 9 stores 3.
		if (missao <= 6) {
			PlayerPrefs.SetInt("cena",missao);
			SceneManager.LoadSceneAsync("cena1");
		}else {
			PlayerPrefs.SetInt("cena",missao-6);
			SceneManager.LoadSceneAsync("cena7");
		}
	}
}

using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Loads proximaCena after tempoEsperar seconds; an empty name makes the load fail.
/// </summary>
public class mudaCenaComTempo : MonoBehaviour {

	public float tempoEsperar = 2f; //TEMPO A ESPERAR ANTES DE MUDAR DE CENA
	public string proximaCena = string.Empty;

	private void Start () {
		Invoke("mudaNivel",tempoEsperar);
	}

	private void mudaNivel () {
		SceneManager.LoadScene(proximaCena);
	}
}

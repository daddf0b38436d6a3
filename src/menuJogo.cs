/*
 * Pause menu: opening it shows the mission number, freezes time and pauses all audio, while
 * closing or leaving restores the time scale and applies the toggle's sound choice. Start hides
 * the menu and writes the stored sound preference back through setSom.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class menuJogo : MonoBehaviour {

	public GameObject menu;
	public Toggle opcaoSom;
	
	public Text txt_mission;

	private void Start() {
		menu.SetActive(false);
		ligarDesligarSom(controlaDadosJogador.instance.getSom());
	}

	public void abrirMenu() {
		
        if(txt_mission != null) {
			// Outside scene cena1 the saved number is shifted by 6, so a stored 2 shows Mission:
			// 8; an unset value counts as 1.
			txt_mission.text = "Mission: " + (SceneManager.GetActiveScene().name == "cena1" ? PlayerPrefs.GetInt("cena", 1) : PlayerPrefs.GetInt("cena", 1) + 6);
		}
		menu.SetActive(true);
		Time.timeScale = 0;
		opcaoSom.isOn = controlaDadosJogador.instance.getSom();
		estadoSom(false);
	}

	public void fecharMenu() {
		menu.SetActive(false);
		Time.timeScale = 1;
		estadoSom(opcaoSom.isOn);
	}

	public void voltarMenu() {
		SceneManager.LoadScene("menu");
		// Time scale and sound are restored so the next scene does not start frozen or silent.
		Time.timeScale = 1;
		estadoSom(opcaoSom.isOn);
	}

	public void ligarDesligarSom(bool valor) {
		controlaDadosJogador.instance.setSom(valor);
	}

	public void estadoSom(bool valor) {
		AudioListener.pause = !valor;
	}
}

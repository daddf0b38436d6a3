/*
 * Name entry screen that validates the typed name, stores it and, on a rename, moves the player's
 * highscore entry to the new name before loading the menu scene. It also sets sound and graphics
 * quality.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class menuNome : MonoBehaviour {
	public InputField tbNome;
	public Text txtErro;
	private string nomeAnterior;
	public Dropdown opcoesGraficas;

	private void Start() {
		if (controlaDadosJogador.instance.getNome() != string.Empty) {
			tbNome.text = controlaDadosJogador.instance.getNome();
			nomeAnterior = tbNome.text;
		}
		if (opcoesGraficas != null) {
			opcoesGraficas.value = QualitySettings.GetQualityLevel();
		}
	}


	public void btOk() {

		if (tbNome.text.Trim() == string.Empty) {
			txtErro.text = "Name can't be empty";
		} else {
			string nome = tbNome.text.Trim();
			if (nome.Contains("*")) {
				txtErro.text = "Your name can't have *";
			} else if (nome != nomeAnterior && controlaDadosJogador.instance.pontuacoes.nomeExiste(nome)) {
				txtErro.text = "Name already exists";
			} else {
				controlaDadosJogador.instance.setNome(nome);
				if (nomeAnterior != string.Empty) {
					// The money is truncated to int for the highscore, so 152.7 becomes 152.
					float dinheiro = controlaDadosJogador.instance.getDinheiro();
					controlaDadosJogador.instance.pontuacoes.deleteHighscore(nomeAnterior);
					controlaDadosJogador.instance.pontuacoes.AddNewHighscore(nome, (int) dinheiro);
				}
				SceneManager.LoadScene("menu");
			}
		}
	}

	public void btCancelar() {
		// Cancelling with no stored name sets the placeholder "-", so the stored name is not left
		// empty.
		if (controlaDadosJogador.instance.getNome().Length == 0) {
			controlaDadosJogador.instance.setNome("-");
		}
		SceneManager.LoadScene("menu");
	}

	public void ligarDesligarSom(bool valor) {
		AudioListener.pause = !valor;
		controlaDadosJogador.instance.setSom(valor);
	}

	public void setQualidadeGrafica(int iEscolha) {
		string[] nomesQualidade = { "Fastest", "Fast", "Simple", "Good", "Beautiful", "Fantastic" };
		// Only a choice from 0 to 5 matches an index here; any other value leaves the quality
		// level unchanged.
		for (int i = 0; i < nomesQualidade.Length; i++) {
			if (i == iEscolha) {
				QualitySettings.SetQualityLevel(i, true);
			}
		}
	}
}

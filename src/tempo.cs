/*
 * A plain countdown timer rather than a component, so its owner must call Update every frame. It
 * counts only between Iniciar and Parar and when the total is positive, and it can go below zero.
 */
using UnityEngine;
using UnityEngine.UI;

public class tempo {
	public float tempoTotalNivel;
	public float tempoAtual;
	public bool aContar;
	public Text mostrar;

	public tempo () {}

	public tempo ( float tempoNivel ) {
		tempoAtual = tempoTotalNivel = tempoNivel;
	}

	public tempo ( float tempoNivel, Text txtTempo ) {
		tempoAtual = tempoTotalNivel = tempoNivel;
		mostrar = txtTempo;
	}

	public void Iniciar () {
		 aContar = true;
	}

	public void Parar () {
		 aContar = false;
	}

	public void Update () {
		if (tempoTotalNivel > 0 && aContar) {
			tempoAtual -= Time.deltaTime; 
			if (mostrar != null) {
				mostrar.text = tempoAtual.ToString(".0");
			}
		}
	}

	public float percentagemFalta () {
		if (tempoTotalNivel != 0) {
			// Returns the fraction of time left: 15 of 60 seconds gives 0.25.
			return tempoAtual/tempoTotalNivel;
		}else return 0;
	}

	public void toggleAContar(bool _aContar) {
		aContar = _aContar;
	}

	public bool temTempo () {
		if (tempoAtual > 0) {
			return true;
		}else {
			return false;
		}
	}
		
}

/*
 * Slides the object from posicaoInicial to the position it was placed at in the scene, using a
 * coroutine that lasts about segundos seconds.
 */
using UnityEngine;
using System.Collections;

public class animaComTempo : MonoBehaviour {

	public Vector3 posicaoInicial;
	public Vector3 posicaoFinal;
	public float segundos=2;

	void Start () {
		posicaoFinal = this.transform.position;
		this.transform.position = posicaoInicial;
		StartCoroutine (animaCameraPrincipal());
	}
		
	IEnumerator animaCameraPrincipal() {

		float percent = 0;
		float velocidade = 1 / segundos;

		while (percent < 1) {
			percent += Time.deltaTime * velocidade;
			// Lerping from the current position with a growing percent eases out: most of the move
			// happens early, and the last step lands exactly on posicaoFinal once percent reaches
			// 1.
			this.transform.position = Vector3.Lerp(this.transform.position, posicaoFinal, percent);
			yield return null;
		}

	}
}

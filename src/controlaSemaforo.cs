/*
 * Cycles a traffic light through texturas every tempoParaMudar seconds by swapping the material's
 * main texture. It turns _triggerVermelho on only while the shown index equals numeroVermelho.
 */
using UnityEngine;
using UnityEngine.UI;

public class controlaSemaforo : MonoBehaviour {

	public float tempoParaMudar=3;

	private float tempoParaProximaMuda;

	private int atual=0;

	public Texture[] texturas;

	private Renderer atualRenderer;

	public GameObject _triggerVermelho;

	public int numeroVermelho;

	// Use this for initialization
	void Start () {
	
		atualRenderer = GetComponent<Renderer>();
	
	}
	
	// Update is called once per frame
	void Update () {
	
		// tempoParaProximaMuda starts at 0, so the first switch happens on the first frame and
		// moves from index 0 to 1.
		if (tempoParaProximaMuda < Time.time) {
			tempoParaProximaMuda= Time.time+tempoParaMudar;
			atual++;
			// With 3 textures the index runs 1, 2, 0 and then repeats.
			if (atual >= texturas.Length) {
				atual = 0;
			}
			atualRenderer.material.SetTexture ("_MainTex", texturas[atual]);
			if (_triggerVermelho != null) {
				if(atual==numeroVermelho){
					_triggerVermelho.SetActive (true);
				}else{
					_triggerVermelho.SetActive (false);
				}
			}
		}

	}
}

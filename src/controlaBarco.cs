/*
 * Moves a rigidbody object back and forth on the straight line between two transforms. The speed
 * is set so that one crossing takes tempo seconds, and it pauses for tempoParagem seconds at each
 * end.
 */
using UnityEngine;

public class controlaBarco : MonoBehaviour {

	public Transform posicaoInicial;
	public Transform posicaoFinal;
	public float tempo;
	public float velocidade;
	public Vector3 dir;
	public float distancia;
	public float tempoParado;

	public Rigidbody _rb;

	public float sentido=1;

	public float tempoParagem=4;
	// Use this for initialization
	void Start () {
		// Points 100 units apart with tempo 20 give a speed of 5 units per second.
		velocidade = (posicaoFinal.position - posicaoInicial.position).magnitude / tempo;
		dir = (posicaoFinal.position - posicaoInicial.position).normalized;
		_rb = transform.GetComponent<Rigidbody> ();
	}
	
	// Update is called once per frame
	void Update () {

		// While a pause counts down, movement is skipped; the count is clamped to 0, so the object
		// moves again on the next frame.
		if (tempoParado != 0) {
			tempoParado -= Time.deltaTime;

			if (tempoParado < 0) {
				tempoParado = 0;
			}

			return;
		}

		_rb.transform.Translate (dir * Time.deltaTime * velocidade*sentido);

		if (sentido == 1) {
			distancia = (transform.position - posicaoFinal.position).magnitude;
			// The turn happens within 10 units of the end point, not at the exact point.
			if (distancia < 10) {
				sentido *= -1;
				tempoParado = tempoParagem;
				_rb.isKinematic = true;
			}
		}
		// There is no else before this check, so after turning at the far end it runs in the same
		// frame; it turns again only if the start point is also within 10 units.
		if (sentido == -1) {
			distancia = (transform.position - posicaoInicial.position).magnitude;
			if (distancia < 10) {
				sentido *= -1;
				tempoParado = tempoParagem;
				_rb.isKinematic = true;
			}
		}
	}
}

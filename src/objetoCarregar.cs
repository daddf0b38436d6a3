/*
 * Tracks the durability of a carried object. Each collision lowers it by the impact speed, and a
 * canvas label follows the object and shows the percentage left. At zero the object breaks once,
 * spawning an effect and, unless keepAlive is set, destroying itself after a delay.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class objetoCarregar : MonoBehaviour {
	public string tagControlar;
	public bool destroi;
	public bool keepAlive;
	public float resistenciaInicial = 100f;

	public float resistencia = 100f;

	public GameObject destroyEffect;

	private Text txtResistencia;
	public Text txtmodelo;

	private Canvas canvas;
	public float tempoVidaDepoisDeCair;
	bool primeiraVezCai = true;
	bool partiu;


	// Use this for initialization
	void Start () {
		resistencia = resistenciaInicial;
		if (canvas == null) {
			canvas = FindObjectOfType<Canvas>();
		}
		if (destroi && txtResistencia == null && txtmodelo!= null) {
			txtResistencia = Instantiate(txtmodelo);
			txtResistencia.transform.SetParent(canvas.transform,false);
			txtResistencia.text = resistencia.ToString();
			txtResistencia.transform.SetAsFirstSibling();
		}
	}

	void OnGUI () {
		if (!destroi) {
			return;
		}
		if (txtResistencia != null && destroi) {
			// WorldToScreenPoint gives a negative z for points behind the camera, so the label is
			// hidden in that case.
			txtResistencia.transform.position = Camera.main.WorldToScreenPoint(transform.position);
			if (txtResistencia.transform.position.z < 0) {
				txtResistencia.enabled = false;
			}else {
				txtResistencia.enabled = true;
			}
		}else if (txtResistencia != null) {
			txtResistencia.enabled = false;
		}
	}


	void OnCollisionEnter(Collision other) {
		// The first collision of a breakable object is ignored, so its initial landing costs
		// nothing.
		if (primeiraVezCai && destroi) {
			primeiraVezCai = false;
			return;
		}
		if (destroi) {
			resistencia -= other.relativeVelocity.magnitude;
		}

		if (txtResistencia != null) {
			// The value is shown as a percentage of the starting value: 75 left of 100 gives
			// "75.0".
			txtResistencia.text = ((resistencia / resistenciaInicial)* 100).ToString("0.0");
		}
		if (tagControlar.Length > 0){
			// Touching anything whose tag is neither tagControlar nor Objeto breaks the object at
			// once, even if it was not breakable before.
			if (!other.transform.tag.Equals(tagControlar) && !other.transform.tag.Equals("Objeto")){
				resistencia = 0;
				destroi = true;
			} 
		}

		if (destroi && resistencia <= 0 && !partiu){
			partiu = true;
			//COLOCA O EFEITO
			if (destroyEffect != null) {
				Instantiate(destroyEffect,gameObject.transform.position,Quaternion.identity);
			}

			if (txtResistencia != null) {
				Destroy(txtResistencia.gameObject);
			}
			gameObject.tag = "Untagged";


			if (!keepAlive){
				Destroy(gameObject,tempoVidaDepoisDeCair);
			}
		}
	}
}

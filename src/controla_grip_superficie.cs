/*
 * Trigger zone that sets a Carro-tagged car's sideways wheel slip to valorGrip on entry and
 * restores its saved values on exit.
 */
using UnityEngine;

public class controla_grip_superficie : MonoBehaviour {

	public float valorGrip = 0.4f;
	
	public void OnTriggerEnter(Collider other) {
		if (other.transform.tag == "Carro") {
			controla_carro carro = other.GetComponent<controla_carro>();
			carro.alteraGripPneus(valorGrip);
		}
	}

	public void OnTriggerExit(Collider other) {
		if (other.transform.tag == "Carro") {
			controla_carro carro = other.GetComponent<controla_carro>();
			carro.repoeGripPneus();
		}
	}
}

/*
 * Keeps a minimap camera altura units above a followed transform, using the first controla_carro
 * found in the scene when none is set. On Android the object destroys itself in Awake.
 */
using UnityEngine;

public class controla_camera_minimap : MonoBehaviour {

	public Transform seguir;

	public float altura=5;

	private controla_carro carroASeguir;

	// Use this for initialization
	void Awake () {
		if (Application.platform == RuntimePlatform.Android) {
			Destroy (gameObject);
		}
	}

	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		if (seguir == null) {
			// The search repeats every frame until a car exists, which covers a car spawned after
			// this object starts.
			controla_carro[] aux= FindObjectsOfType<controla_carro> ();
			if (aux != null && aux.Length > 0) {
				seguir = aux [0].transform;
			}
		}

		if (seguir != null) {
		this.transform.position = new Vector3 (seguir.position.x, seguir.position.y + altura, seguir.position.z);
		}
	}
}

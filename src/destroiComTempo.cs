using UnityEngine;

/// <summary>
/// Removes its object tempo seconds after it starts.
/// </summary>
public class destroiComTempo : MonoBehaviour {
	public float tempo = 2.0f;

	// Use this for initialization
	void Start () {
        Destroy(gameObject, tempo);
	}
}

/*
 * Bobs the object up and down through altura around its starting height, taking tempo seconds for
 * each rise or fall.
 */
using UnityEngine;

public class controla_agua : MonoBehaviour {

	private float percent=0;

	private float posicaoInicialY;

	private bool up=true;

	public float altura=2;

	public float tempo=2;
	// Use this for initialization
	void Start () {

		posicaoInicialY = this.transform.position.y;
	
	}
	
	// Update is called once per frame
	void Update () {

		// With a start height of 10 and altura 2 the range is 9 to 11, and percent 0.5 puts the
		// object at 10.
		this.transform.position = new Vector3(this.transform.position.x, Mathf.Lerp(posicaoInicialY-(altura/2), posicaoInicialY+(altura/2), percent), this.transform.position.z);

		if (up) {
			percent += Time.deltaTime / tempo;
			// percent can pass 1, or drop below 0, by one frame's step; Mathf.Lerp clamps it, so
			// the height stays in range.
			if (percent >= 1) {
				up = !up;
			}
		} else {
			percent -= Time.deltaTime / tempo;
			if (percent <= 0) {
				up = !up;
			}
		}

	}
}

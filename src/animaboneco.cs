using UnityEngine;

public class animaboneco : MonoBehaviour {

	private Animation _myAnim;

	public string strAnimacao;

	// Use this for initialization
	void Start () {
		_myAnim = gameObject.GetComponent<Animation>();
		// Once mode with Play every frame makes the clip play once and then stay stopped.
		_myAnim.wrapMode = WrapMode.Once;
	
	}
	
	// Update is called once per frame
	void Update () {
		_myAnim.Play(strAnimacao);
	}
}

/*
 * Scores screen controller whose only action, voltar, loads the "menu" scene.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class controlaCenaScores : MonoBehaviour {

	// Use this for initialization
	void Start () {

	}
	
	public void voltar(){
		SceneManager.LoadScene ("menu");
	}
}

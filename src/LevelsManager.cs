using UnityEngine;
using UnityEngine.SceneManagement;

public class LevelsManager : MonoBehaviour {


    // Use this for initialization
    void Awake () {
		// GetComponentsInChildren includes this object's own Transform at index 0, so index n is
		// the n-th descendant in hierarchy order.
		int levelsTotal = PlayerPrefs.GetInt ("cena", 1);
		Transform[] allLevels= GetComponentsInChildren<Transform> (true);

			allLevels [levelsTotal].transform.gameObject.SetActive (true);
	}
	
	// Update is called once per frame
	void Update () {
	}
}

using UnityEngine;
using System.Collections;

public class SplashScreen : MonoBehaviour {

	// Use this for initialization
	void Start () {
		StartCoroutine(LoadLevelByFade());
	}

	IEnumerator LoadLevelByFade()
	{
		// Loads build index 1 after 3 seconds.
		yield return new WaitForSeconds (3f);
		Application.LoadLevel(1);
	}
	
	// Update is called once per frame
	void Update () {
	}
}

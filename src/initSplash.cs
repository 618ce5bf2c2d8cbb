using UnityEngine;
using System.Collections;

public class initSplash : MonoBehaviour {

	// Use this for initialization
	void Start () {
		// The scene loads 3 seconds later. The AppsFlyer settings below are applied in this same
		// frame.
		StartCoroutine(LoadLevelByFade());

		AppsFlyer.setAppsFlyerKey ("YOUR_APPSFLYER_DEV_KEY");

		AppsFlyer.setAppID ("YOUR_APPSFLYER_APP_ID");

	}
	IEnumerator LoadLevelByFade()
	{
		yield return new WaitForSeconds (3f);
		Application.LoadLevel(1);
	}
	
	// Update is called once per frame
	void Update () {
	}
}

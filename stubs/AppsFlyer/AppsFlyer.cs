// Stand-in for the AppsFlyer attribution SDK: nothing is sent anywhere; it keeps and logs what it is
// given.
using UnityEngine;

public class AppsFlyer {
	static string devKey;
	static string appId;

	public static void setAppsFlyerKey(string key) {
		devKey = key;
		Debug.Log("AppsFlyer dev key: " + devKey);
	}

	public static void setAppID(string id) {
		appId = id;
		Debug.Log("AppsFlyer app id: " + appId);
	}
}

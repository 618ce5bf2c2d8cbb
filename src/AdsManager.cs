using UnityEngine;
using AppodealAds.Unity.Api;
using AppodealAds.Unity.Common;

/// <summary>
/// Sets up Appodeal for interstitials and rewarded videos and pays the videos' rewards. Other
/// scripts reach it through the static instance.
/// </summary>
public class AdsManager : MonoBehaviour, IInterstitialAdListener, IRewardedVideoAdListener {

	public static AdsManager instance;

	void Awake() {
		instance = this;
	}

	// Use this for initialization
	void Start () {
		// The callbacks are set before init, so the first loads are reported here too.
		Appodeal.setInterstitialCallbacks(this);
		Appodeal.setRewardedVideoCallbacks(this);
		Appodeal.initialize(GameManager.instance.appodealAndroidAppkey, Appodeal.INTERSTITIAL | Appodeal.REWARDED_VIDEO);
	}

	public void showInterstitialAd() {
		// A bought boost turns ads off.
		if (GlobalData.showAds) {
			Appodeal.show(Appodeal.INTERSTITIAL);
		}
	}

	public void showRewardedVideo() {
		Appodeal.show(Appodeal.REWARDED_VIDEO);
	}

	public void onRewardedVideoFinished(int amount, string name) {
		Debug.Log("onRewardedVideoFinished: " + amount + " " + name);
		GlobalData.userMoney += (ulong)amount;
		GlobalData.saveUserPrefrence();
		GameManager.instance.showRewardPopup((ulong)amount);
	}

	public void onRewardedVideoLoaded() {
		Debug.Log("onRewardedVideoLoaded");
	}
	public void onRewardedVideoFailedToLoad() {
		Debug.Log("onRewardedVideoFailedToLoad");
	}
	public void onRewardedVideoShown() {
		Debug.Log("onRewardedVideoShown");
	}
	public void onRewardedVideoClosed() {
		Debug.Log("onRewardedVideoClosed");
	}

	public void onInterstitialLoaded() {
		Debug.Log("onInterstitialLoaded");
	}
	public void onInterstitialFailedToLoad() {
		Debug.Log("onInterstitialFailedToLoad");
	}
	public void onInterstitialShown() {
		Debug.Log("onInterstitialShown");
	}
	public void onInterstitialClosed() {
		Debug.Log("onInterstitialClosed");
	}
	public void onInterstitialClicked() {
		Debug.Log("onInterstitialClicked");
	}
}

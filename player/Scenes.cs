// The host's part of the engine: the two scenes and three prefabs that the editor would hold, with
// GameManager's inspector values.
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public static class Scenes {

	/// <summary>
	/// The window panels and popups, which start closed.
	/// </summary>
	public static readonly List<GameObject> panels = new List<GameObject>();

	/// <summary>
	/// Register must run before Host.Start(0), which builds scenes[0].
	/// </summary>
	public static void Register() {
		Host.scenes[0] = Splash;
		Host.scenes[1] = Game;

		// Resources.Add takes the object out of Host.objects. Components added after that get no
		// Awake or OnEnable; their copies get them from Instantiate.
		Resources.Add("Prefeb/Leaves", new GameObject("Leaves")).AddComponent<Leaves>();
		GameObject text = Resources.Add("Prefeb/Text", new GameObject("Text"));
		// uiText points at the prefab's own Text, and Instantiate repoints it to the clone's Text.
		text.AddComponent<RemoveText>().uiText = text.AddComponent<Text>();
		GameObject doller = Resources.Add("Prefeb/doller", new GameObject("doller"));
		// Clones copy the tag, which is what Screen counts as coins.
		doller.tag = "DOLLER";
		doller.AddComponent<Leaves>();
	}

	static void Splash() {
		new GameObject("Splash").AddComponent<initSplash>();
	}

	static void Game() {
		GameObject main = new GameObject("GameManager");
		main.AddComponent<AudioSource>();
		// GameManager's Awake runs here, before any field below is set. Its Start waits for the
		// next Host.Frame, and by then every field is filled.
		GameManager game = main.AddComponent<GameManager>();
		new GameObject("IAPManager").AddComponent<IAPManager>();
		new GameObject("AdsManager").AddComponent<AdsManager>();
		new GameObject("LeaderboardManager").AddComponent<LeaderboardManager>();

		game.camera = new GameObject("Main Camera").AddComponent<Camera>();
		game.barProgress = new GameObject("bar").AddComponent<BarProgress>();
		game.progress = new GameObject("progress").AddComponent<Progress>();
		// The scene can be rebuilt by LoadLevel or Host.Start, so panels from an earlier build are
		// dropped first.
		panels.Clear();
		foreach (FieldInfo f in typeof(GameManager).GetFields()) {
			if (f.FieldType == typeof(Text)) {
				f.SetValue(game, new GameObject(f.Name).AddComponent<Text>());
			} else if (f.FieldType == typeof(GameObject)) {
				GameObject go = new GameObject(f.Name);
				// Each GameObject field becomes an object named after the field. All of them
				// except textGroup and holder start inactive and are listed as panels.
				if (f.Name != "textGroup" && f.Name != "holder") {
					go.SetActive(false);
					panels.Add(go);
				}
				f.SetValue(game, go);
			}
		}

		game.appodealAndroidAppkey = "YOUR_APPODEAL_ANDROID_APP_KEY";
		game.appodealIOSAppkey = "YOUR_APPODEAL_IOS_APP_KEY";
		game.googlePublicKey = "YOUR_GOOGLE_PLAY_PUBLIC_KEY";
		game.SKU_DoubleCash = "com.midetia.rain.dollar.doublecash";
		game.SKU_DoubleEarning = "com.midetia.rain.dollar.doubleearning";
		game.SKU_CashBlast = "com.midetia.rain.dollar.cashblast";
		game.cashBlastAmount = 100000;
		game.leaderboardIdAndroid = "YOUR_ANDROID_LEADERBOARD_ID";
		game.leaderboardIdIOS = "YOUR_IOS_LEADERBOARD_ID";
		game.androidRateLink = "market://details?id=YOUR_PACKAGE_NAME";
		game.androidMoreGameLink = "market://search?q=pub:YOUR_PUBLISHER_NAME";
		game.IOSRateLink = "itms-apps://itunes.apple.com/app/idYOUR_APP_ID";
		game.IOSMoreGameLink = "itms-apps://itunes.apple.com/developer/idYOUR_DEVELOPER_ID";
	}
}

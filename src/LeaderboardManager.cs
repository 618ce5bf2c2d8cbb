using UnityEngine;

/// <summary>
/// Signs the player in to the platform's leaderboard service and reports the money as the score.
/// Other scripts reach it through the static instance.
/// </summary>
public class LeaderboardManager : MonoBehaviour {

	public static LeaderboardManager instance;

	void Awake() {
		instance = this;
	}

	// Use this for initialization
	void Start () {
		Social.localUser.Authenticate(success => Debug.Log("Authenticate: " + success));
	}

	public void AddScoreToLeaderBorad() {
		if (!Social.localUser.authenticated) {
			Debug.Log("Not signed in: no score reported");
			return;
		}
		Social.ReportScore((long)GlobalData.userMoney, GameManager.instance.leaderboardIdAndroid, success => Debug.Log("ReportScore: " + success));
		Social.ShowLeaderboardUI();
	}
}

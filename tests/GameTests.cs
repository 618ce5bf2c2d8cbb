/*
 * Tests drive the game through text commands and check what it prints and the values it keeps in
 * GlobalData. Each test gets a fresh temporary PlayerPrefs file, resets showAds, registers the
 * scenes, starts the host with 1 and runs one frame before its first command. Play sends commands
 * to Program.Command, and Printed swaps Console.Out to capture everything printed in between.
 * GlobalData, Host and the console are static and shared by all tests, so the assembly attribute
 * makes them run one at a time.
 */
using System;
using System.IO;
using System.Linq;
using OnePF;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts the game scene as the player builds it, on a PlayerPrefs file of its own, and
/// plays the player's commands.
/// </summary>
public class GameTests : IDisposable {

	/// <summary>
	/// GetTempFileName creates an empty file with a unique name, so each test starts with no save;
	/// Dispose deletes it.
	/// </summary>
	readonly string prefs = Path.GetTempFileName();

	public GameTests() {
		// This is set before the host starts, so whatever the scene loads or saves uses this
		// test's file.
		PlayerPrefs.file = prefs;
		// GlobalData outlives a test, and a paid boost turns showAds off, so it is reset for each
		// test.
		GlobalData.showAds = true;
		Scenes.Register();
		Host.Start(1);
		// This one frame lets the scene's start-up run before the first command is played.
		Host.Frame();
	}

	public void Dispose() {
		// The host is closed before its prefs file is deleted.
		Host.Close();
		File.Delete(prefs);
	}

	/// <summary>
	/// Plays the commands and returns what they printed.
	/// </summary>
	static string Play(params string[] commands) {
		// Commands run in order, and the output of all of them comes back as one string.
		return Printed(() => Array.ForEach(commands, Program.Command));
	}

	static string Printed(Action action) {
		StringWriter output = new StringWriter();
		TextWriter console = Console.Out;
		// The try/finally puts the real console back even if a command throws; otherwise later
		// tests would print into this writer.
		Console.SetOut(output);
		try {
			action();
		} finally {
			Console.SetOut(console);
		}
		return output.ToString();
	}

	static GameObject Find<T>() {
		// List.Find returns null when no object has a T, which the text test relies on once the
		// text has been removed.
		return Host.objects.Find(go => go.GetComponent<T>() != null);
	}

	[Fact]
	public void SplashSetsAppsFlyerAndLoadsTheGameAfterThreeSeconds() {
		// Restarting with 0 instead of 1 begins at the splash: at 2.9 seconds countText is not
		// shown yet, and by 3.1 seconds it is.
		Host.Start(0);
		string splash = Play("wait 2.9", "show");
		Assert.Contains("AppsFlyer dev key: YOUR_APPSFLYER_DEV_KEY", splash);
		Assert.Contains("AppsFlyer app id: YOUR_APPSFLYER_APP_ID", splash);
		Assert.DoesNotContain("countText", splash);
		Assert.Contains("countText: $0", Play("wait 0.2", "show"));
	}

	[Fact]
	public void StartFillsTheShopAndARestartContinuesFromTheSave() {
		string screen = Play("show");
		Assert.Contains("txtFruitDiscountPrice: $80", screen);
		Assert.Contains("txtTislaFactory: Level : 1", screen);
		Assert.Contains("txtMagicBallPrice: $400", screen);
		Assert.Contains("timerTxt: 0:8:5", screen);
		// An empty list after "open:" means no window is open.
		Assert.Contains("open:\n", screen);
		Play("wait 10", "quit");
		Host.Close();
		ulong saved = GlobalData.userMoney;
		// The prefs file holds one tab-separated key and value per line; the money at close must
		// be the saved value.
		Assert.Equal(saved.ToString(), File.ReadAllLines(prefs).First(l => l.StartsWith("User_MONEY\t")).Split('\t')[1]);

		// A deadline that passed while the app was closed shows the full-bonus button.
		PlayerPrefs.SetString("BonusTimer", DateTime.Now.AddSeconds(-5).ToBinary().ToString());
		// The host restarts on the same prefs file, so it must resume from the save.
		Host.Close();
		Host.Start(1);
		Host.Frame();
		screen = Play("show");
		Assert.Equal(saved, GlobalData.userMoney);
		Assert.Contains("open: timerFullButton", screen);
		Assert.Contains("bar: 300.0 of 300", screen);
	}

	[Fact]
	public void TapAddsMoneyWithACoinAFloatingTextAndALeaf() {
		string screen = Play("tap", "show");
		Assert.Equal(1UL, GlobalData.userMoney);
		Assert.Contains("Text(Clone): $1", screen);
		Assert.Contains("coins: 1, leaves: 1, floating texts: 1", screen);
		Assert.Contains("No command or button 'jump' here", Play("jump"));
	}

	[Fact]
	public void PassiveIncomeEachSecondAndTheComboFromLiveCoins() {
		Play("wait 10");
		// Ten seconds of income at 1 per second gives 9 or 10, depending on where the frame
		// boundaries fall.
		Assert.InRange(GlobalData.userMoney, 9UL, 10UL);
		string screen = Play("tap", "tap", "tap", "tap", "tap", "tap", "wait 1", "show");
		Assert.Contains("xCountText: 2X", screen);
		Assert.Contains("camera: " + Color.blue, screen);
		GameManager game = GameManager.instance;
		ulong before = GlobalData.userMoney;
		game.setCount();
		Assert.Equal(before + 2, GlobalData.userMoney);

		// Worked thresholds: 9 shows 3X, 11 sets x to 4 with a magenta background, and 5 clears
		// the text and turns the background red.
		game.setXCount(9);
		Assert.Equal("3X", game.xCountText.text);
		game.setXCount(11);
		Assert.Equal(4UL, game.x);
		Assert.Equal(Color.magenta, game.camera.backgroundColor);
		game.setXCount(5);
		Assert.Equal(string.Empty, game.xCountText.text);
		Assert.Equal(Color.red, game.camera.backgroundColor);
	}

	[Fact]
	public void MoneyClickUpgradeRaisesTheTapValue() {
		Assert.Contains("open: insufficientWindowPanel", Play("increaseMoneyClick", "show"));
		Assert.Equal(1UL, GlobalData.moneyClickLevel);
		Assert.Contains("open:\n", Play("closePopup", "show"));

		GlobalData.userMoney = 600;
		string screen = Play("increaseMoneyClick", "show");
		// Starting from 600, a price of 500 leaves 100, or 101 if another second of income
		// arrives.
		Assert.InRange(GlobalData.userMoney, 100UL, 101UL);
		Assert.Equal(2UL, GlobalData.perClickMoney);
		Assert.Contains("txtLevelMoneyClick: Level : 2", screen);
		Assert.Contains("txtMoneyClickPrice: $17K", screen);
		Assert.Contains("Text(Clone): $2", Play("tap", "show"));
	}

	[Fact]
	public void BusinessUpgradeNeedsItsPriceAndAddsItsGainPerSecond() {
		Play("wait 90");
		ulong before = GlobalData.userMoney;
		string screen = Play("increaseFruitDiscount", "show");
		// The 80 shown in the shop is paid; up to 2 of passive income may arrive during the
		// purchase.
		Assert.InRange(GlobalData.userMoney, before - 80, before - 78);
		Assert.Equal(2UL, GlobalData.perSecondMoney);
		Assert.Equal(2UL, GlobalData.fruitDiscountLevel);
		Assert.Contains("perSecondCountText: + $2/second", screen);
		Assert.Contains("txtFruitDiscountPrice: $104", screen);

		screen = Play("increaseTislaFactory", "show");
		Assert.Equal(1UL, GlobalData.tislaFactoryLevel);
		Assert.Contains("open: insufficientWindowPanel", screen);
	}

	[Fact]
	public void MagicBallFillsWhileCountingDownAndPaysItsBonus() {
		string screen = Play("wait 270", "show");
		Assert.Contains("timerTxt: 0:4:2", screen);
		Assert.Contains("bar: 15", screen);
		Assert.Contains("txtPerSecond: 30", screen);

		screen = Play("wait 270", "show");
		Assert.Contains("open: timerFullButton", screen);
		Assert.Contains("bar: 300.0 of 300", screen);
		ulong before = GlobalData.userMoney;
		screen = Play("collectBallMoney", "show");
		// The full ball pays about 600.
		Assert.InRange(GlobalData.userMoney, before + 599, before + 601);
		Assert.Contains("open:\n", screen);
		Assert.Contains("timerTxt: 0:8:5", screen);

		Play("wait 60");
		// The expected total is the current money plus the timer money collected.
		before = GlobalData.userMoney + Convert.ToUInt64(GameManager.instance.timerMoney);
		Play("collectMoney");
		Assert.InRange(GlobalData.userMoney, before, before + 1);
		Assert.InRange(GameManager.instance.timerMoney, 1, 3);

		screen = Play("increaseBallMoney", "show");
		Assert.Equal(2UL, GlobalData.magicBallLevel);
		Assert.Contains("txtMagicBallLevel: Level : 2", screen);
		Assert.Contains("timerTxt: 0:17:5", screen);

		// Game time stands still in the background, so on resume the countdown goes on from the
		// saved deadline.
		TimeSpan left = TimeSpan.Parse(GameManager.instance.timerTxt.text);
		Play("pause 2");
		Assert.InRange(left - TimeSpan.Parse(GameManager.instance.timerTxt.text), TimeSpan.FromSeconds(2), TimeSpan.FromSeconds(3));
	}

	[Fact]
	public void WindowsOpenAndCloseAndTheBackKeyClosesThemOrQuits() {
		Assert.Contains("open: storeWindowPanel", Play("showStoreWindow", "show"));
		Play("tap");
		// While the store window is open, a tap drops no coin.
		Assert.Empty(GameObject.FindGameObjectsWithTag("DOLLER"));
		Assert.Contains("open:\n", Play("back", "show"));
		Assert.False(Host.quit);
		Assert.Contains("open: iapWindowPanel", Play("showIAPWindow", "show"));
		Assert.Contains("open:\n", Play("closeIAPWindow", "show"));
		Assert.Contains("open: timerWindowPanel", Play("showTimerWindow", "show"));
		Assert.Contains("open:\n", Play("closeTimerWindow", "show"));
		// With no window open, back quits.
		Play("back");
		Assert.True(Host.quit);
	}

	[Fact]
	public void BoostsGrantNothingUnpaidAndTheirBoostOncePaid() {
		GlobalData.userMoney = 50;
		string log = Play("doubleCash", "doubleEarning", "cashBlast");
		// Split gives one more piece than there are matches, so subtracting 1 counts the failed
		// purchases.
		Assert.Equal(3, log.Split("purchaseFailedEvent: unpaid").Length - 1);
		Assert.Equal(50UL, GlobalData.userMoney);
		Assert.True(GlobalData.showAds);

		GameManager game = GameManager.instance;
		// payForTests completes a purchase as if it had been paid, firing the store's success
		// events.
		log = Printed(() => OpenIAB.payForTests(game.SKU_DoubleCash));
		Assert.Equal(100UL, GlobalData.userMoney);
		Assert.False(GlobalData.showAds);
		Assert.Equal("100", PlayerPrefs.GetString("User_MONEY"));
		log += Printed(() => OpenIAB.payForTests(game.SKU_DoubleEarning));
		Assert.Equal(2UL, GlobalData.perClickMoney);
		log += Printed(() => OpenIAB.payForTests(game.SKU_CashBlast));
		Assert.Equal(100UL + game.cashBlastAmount, GlobalData.userMoney);
		Assert.Equal(3, log.Split("consumePurchaseSucceededEvent").Length - 1);
		Assert.Contains("queryInventorySucceededEvent: Inventory []", Printed(OpenIAB.queryInventory));
	}

	[Fact]
	public void RewardedVideoAddsItsRewardAndShowsThePopup() {
		string screen = Play("rewardedVideo", "show");
		Assert.Equal(100UL, GlobalData.userMoney);
		Assert.Contains("rewardText: +$100", screen);
		Assert.Contains("open: rewardWindowPanel", screen);
		Assert.Contains("open:\n", Play("closeRewardPopup", "show"));
	}

	[Fact]
	public void InterstitialsShowOnlyWhileAdsAreOn() {
		Assert.Contains("onInterstitialShown", Play("showStoreWindow", "closeStoreWindow"));
		Assert.Contains("onInterstitialShown", Play("showTimerWindow", "closeTimerWindow"));
		// A paid boost turns ads off, so the windows that follow show no interstitial.
		Printed(() => OpenIAB.payForTests(GameManager.instance.SKU_CashBlast));
		Assert.DoesNotContain("onInterstitialShown", Play("showStoreWindow", "showTimerWindow"));
	}

	[Fact]
	public void LeaderboardGetsTheMoneyAsScore() {
		string log = Play("wait 50", "showLeaderboard");
		Assert.InRange(GlobalData.userMoney, 48UL, 50UL);
		Assert.Contains("Leaderboard YOUR_ANDROID_LEADERBOARD_ID: " + GlobalData.userMoney, log);
		log = Play("wait 50", "showLeaderboard");
		Assert.InRange(GlobalData.userMoney, 96UL, 100UL);
		Assert.Contains("Leaderboard YOUR_ANDROID_LEADERBOARD_ID: " + GlobalData.userMoney, log);
	}

	[Fact]
	public void RateAndMoreGamesOpenTheStoreLinks() {
		string log = Play("rateGame", "moreGame");
		Assert.Contains("OpenURL: " + GameManager.instance.androidRateLink + "\n", log);
		Assert.Contains("OpenURL: " + GameManager.instance.androidMoreGameLink + "\n", log);
	}

	[Fact]
	public void LeavesFallAndSpinAndFloatingTextsRiseUntilRemoved() {
		Play("tap", "wait 1");
		Transform text = Find<RemoveText>().transform;
		Assert.InRange(text.position.y, -300 + 80 - 2, -300 + 80 + 2);
		// Coins also carry Leaves, so the DOLLER tag rules them out, and y below 4 picks a leaf
		// that has already fallen.
		Transform leaf = Host.objects.Find(go => go.GetComponent<Leaves>() != null && go.tag != "DOLLER" && go.transform.position.y < 4).transform;
		Assert.InRange(leaf.position.y, 3 - 4.1f, 3 - 2);
		Assert.NotEqual(0, leaf.eulerAngles.z);
		Play("wait 4.1");
		Assert.Null(Find<RemoveText>());
		Play("wait 5");
		// By now the leaf has fallen far enough to be removed.
		Assert.True(leaf.gameObject == null);
		// New leaves keep spawning, so the count stays between 1 and 7 instead of dropping to
		// zero.
		Assert.InRange(Host.objects.Count(go => go.GetComponent<Leaves>() != null), 1, 7);
		Play("wait 60");
		Assert.InRange(Host.objects.Count(go => go.GetComponent<Leaves>() != null), 1, 7);
	}

	[Fact]
	public void NumberHelpers() {
		GameManager game = GameManager.instance;
		// formatNumber drops the fraction: 1500 gives $1K and 1234567 gives $1M.
		Assert.Equal("$999", game.formatNumber(999));
		Assert.Equal("$1K", game.formatNumber(1500));
		Assert.Equal("$1M", game.formatNumber(1234567));
		Assert.Equal("$2KB", game.formatNumber(2000000000000));
		// formateNumber keeps one decimal above a thousand: 1500 gives 1.5K.
		Assert.Equal("1000", game.formateNumber(1000));
		Assert.Equal("1.5K", game.formateNumber(1500));
		Assert.Equal("3.8M", game.formateNumber(3800000));
		Assert.Equal("1.6T", game.formateNumber(1600000000000));
		Assert.Equal(13UL, GameManager.getNthNumber(3));
		// nthPrime counts from 1: the first prime is 2 and the tenth is 29.
		Assert.Equal(2UL, GameManager.nthPrime(1));
		Assert.Equal(29UL, GameManager.nthPrime(10));
	}
}

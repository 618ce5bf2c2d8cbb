/*
 * Runs the main screen of an idle clicker game. Taps spawn coin objects, and every second a
 * per-second income is added to the shared money in GlobalData. A shop buys upgrade levels that
 * raise the per-click or per-second income. A timed bonus ("magic ball") builds up money over a
 * production cycle. The cycle's deadline is saved in PlayerPrefs, counted down by the Countdown
 * coroutine that drives barProgress, and collected into money, which restarts the cycle. Opening a
 * window sets openWindow, which blocks taps and makes Escape close windows instead of quitting.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;
using UnityEngine.UI;
using DG.Tweening;

/// <summary>
/// Expects an AudioSource on the same object for the purchase sound, and a collider so that Unity
/// calls OnMouseDown on taps.
/// </summary>
public class GameManager : MonoBehaviour {
    
	[Header("General Settings")]
	public Progress progress;
	/// <summary>
	/// Countdown passes updateProgress an absolute fill, where 300 is full, and passes setProgress
	/// the per-second step 300 / productionDelay.
	/// </summary>
	public BarProgress barProgress;
	public Camera camera;
	public GameObject textGroup;
	public GameObject holder;
	public Text countText;
	public Text perSecondCountText;
	public Text xCountText;
	public Text rewardText;
	public GameObject storeWindowPanel;
	public GameObject iapWindowPanel;
	public GameObject timerWindowPanel;
	public GameObject insufficientWindowPanel;
	public GameObject rewardWindowPanel;
	/// <summary>
	/// Shown once the bonus deadline has passed and hidden again by collectBallMoney.
	/// </summary>
	public GameObject timerFullButton;

	[Header("Ads Settings")]
	/// <summary>
	/// Appodeal
	/// </summary>
	public string appodealAndroidAppkey;
	public string appodealIOSAppkey;


	[Header("Iap Settings")]
	/// <summary>
	/// OpenIAB
	/// </summary>
	public string googlePublicKey;
	public string SKU_DoubleCash;
	public string SKU_DoubleEarning;
	public string SKU_CashBlast;
	public ulong cashBlastAmount;


	[Header("Leaderboard Settings")]
	public string leaderboardIdAndroid;
	public string leaderboardIdIOS;

	[Header("Rate & Share Settings")]
	public string androidRateLink;
	public string androidMoreGameLink;
	public string IOSRateLink;
	public string IOSMoreGameLink;

	[Header("InHouse Settings")]
	public Text txtMoneyClickPrice;
	public Text txtMoneyClickGain;
	public Text txtLevelMoneyClick;
	public Text txtFruitDiscountPrice;
	public Text txtFruitDiscountGain;
	public Text txtFruitDiscount;
	 
	public Text txtEggSalerPrice;
	public Text txtEggSalerGain;
	public Text txtEggSaler;
	 
	public Text txtHyperChickenPrice;
	public Text txtHyperChickenGain;
	public Text txtHyperChicken;
	 
	public Text txtKongFuChickenPrice;
	public Text txtKongFuChickenGain;
	public Text txtKongFuChicken;

	public Text txtSugarIndustryPrice;
	public Text txtSugarIndustryGain;
	public Text txtSugarIndustry;

	public Text txtMilkShakePrice;
	public Text txtMilkShakeGain;
	public Text txtMilkShake;

	public Text txtRadBullPrice;
	public Text txtRadBullGain;
	public Text txtRadBull;

	public Text txtPharmacyPrice;
	public Text txtPharmacyGain;
	public Text txtPharmacy;

	public Text txtElectricPrice;
	public Text txtElectricGain;
	public Text txtElectric;

	public Text txtPiranhaPrice;
	public Text txtPiranhaGain;
	public Text txtPiranha;

	public Text txtGlobalBusinessPrice;
	public Text txtGlobalBusinessGain;
	public Text txtGlobalBusiness;

	public Text txtCircusPrice;
	public Text txtCircusGain;
	public Text txtCircus;

	public Text txtAponeCompanyPrice;
	public Text txtAponeCompanyGain;
	public Text txtAponeCompany;

	public Text txtGameStationPrice;
	public Text txtGameStationGain;
	public Text txtGameStation;

	public Text txtImageTechPrice;
	public Text txtImageTechGain;
	public Text txtImageTech;

	public Text txtTVTycoonPrice;
	public Text txtTVTycoonGain;
	public Text txtTVTycoon;

	public Text txtFurniturePrice;
	public Text txtFurnitureGain;
	public Text txtFurniture;

	public Text txtTislaFactoryPrice;
	public Text txtTislaFactoryGain;
	public Text txtTislaFactory;

	[Header("Timer Settings")]
	public Text timerTxt;
	public Text txtMagicBallPrice;
	public Text txtMagicBallGain;
	public Text txtMagicBallCapacity;
	public Text txtMagicBallLevel;

	public Text txtPerSecond;
	public Text txtGain;

	//static variable
	internal static GameManager instance;
    	
    /// <summary>
    /// Time.time of the last per-second payout.
    /// </summary>
    float lastUpdate;
    /// <summary>
    /// True while the store, IAP or timer window is open; OnMouseDown and the Escape handling in
    /// Update both read it.
    /// </summary>
    internal bool openWindow;

    /// <summary>
    /// Camera background colours for multipliers 1 to 4, chosen in setXCount.
    /// </summary>
    public Color color1 = Color.red;
    public Color color2 = Color.blue;
    public Color color3 = Color.yellow;
    public Color color4 = Color.magenta;

    public float duration = 3.0F;

    /// <summary>
    /// Tap multiplier from 1 to 4, applied by setCount and recalculated each second from the number
    /// of coins on screen.
    /// </summary>
    internal ulong x = 1;

    /// <summary>
    /// Bonus earned per second of the cycle: capacity divided by productionDelay, set in
    /// setTimerPannel.
    /// </summary>
    internal double perSecondTimerMoney;

    /// <summary>
    /// Bonus built up in the current cycle; Countdown rebuilds it from elapsed time and then adds
    /// perSecondTimerMoney each second.
    /// </summary>
    internal double timerMoney;

    double LastTimeChecked;
    DateTime tempTime;
    /// <summary>
    /// Deadline of the current bonus cycle; the same moment is stored in PlayerPrefs under
    /// BonusTimer as DateTime.ToBinary text, so it survives restarts.
    /// </summary>
    DateTime nextProductionTime;
    DateTime currentDate;
    /// <summary>
    /// Cycle length in seconds, the current bonus level's hours times 3600; it holds 3600 only
    /// until Start reads the level.
    /// </summary>
    double productionDelay = 3600;
    /// <summary>
    /// Seconds left in the cycle, counted down by Countdown.
    /// </summary>
    int time;
    int tapCount;

    void Awake()
    {
        // Set in Awake so the instance is ready before any Start method runs.
        instance = this;
    }

	// Use this for initialization
	void Start () {

		// Saved progress has to be loaded before the shop rows and the bonus level are read below.
		GlobalData.loadUserPrefrence();

        lastUpdate = Time.time;
		
		setInHouseShop();

		OfflineProduct offlineProduct = GlobalData.getCurrentOfflineProduct();
		// Assigned before setTimerPannel, because that method divides the capacity by
		// productionDelay.
		productionDelay = offlineProduct.hour * 60 * 60;
		// Starts at full capacity; if the countdown starts below, it replaces this with the amount
		// earned so far.
		timerMoney = offlineProduct.benefit;
      
        timerFullButton.SetActive(false);
		
		setTimerPannel();

        // A solid clear colour is needed for the backgroundColor set in setXCount to be visible.
        camera.clearFlags = CameraClearFlags.Color;

        long binaryDeadline;
        // With no saved deadline, one productionDelay seconds from now is used and saved;
        // otherwise the saved deadline is kept.
        if (PlayerPrefs.GetString("BonusTimer").Equals(string.Empty))
        {
            binaryDeadline = Convert.ToInt64(PlayerPrefs.GetString("BonusTimer", DateTime.Now.AddSeconds(productionDelay).ToBinary().ToString()));
            PlayerPrefs.SetString("BonusTimer", DateTime.Now.AddSeconds(productionDelay).ToBinary().ToString());
        }
        else
        {
            binaryDeadline = Convert.ToInt64(PlayerPrefs.GetString("BonusTimer", DateTime.Now.AddSeconds(productionDelay).ToBinary().ToString()));
        }

        nextProductionTime = DateTime.FromBinary(binaryDeadline);

        // TimeSpan text has the form [-]hh:mm:ss plus fractions, so the first 8 characters hold
        // the time left. For example, 2 h 5 min 30.4 s gives 02:05:30, and a deadline that has
        // passed begins with a minus.
        string countDownT = (nextProductionTime - DateTime.Now).ToString().Substring(0, 8);
        if (countDownT.Substring(0, 1).Equals("-"))
        {
            this.showCreditsPopup();
        }
        else
        {
            // Started by name so that StopCoroutine("Countdown") in resetTimer and
            // OnApplicationPause can stop it.
            StartCoroutine("Countdown", countDownT);
        }
        
        this.timerWindowPanel.SetActive(false);
    }

    /// <summary>
    /// Turns the remaining-time text into seconds, sets the bar and the bonus from the time already
    /// elapsed, then ticks once a second until zero and marks the bonus as full.
    /// </summary>
    IEnumerator Countdown(string t)
    {
        if (t.Substring(0, 1).Equals("-"))
        {
            this.showCreditsPopup();
        }

        // Hours, minutes and seconds sit at offsets 0, 3 and 6, which skips the colons.
        int h = Int32.Parse(t.Substring(0, 2));
        int m = Int32.Parse(t.Substring(3, 2));
        int s = Int32.Parse(t.Substring(6, 2));

        // For example, 02:05:30 gives (2 * 60 + 5) * 60 + 30 = 7530 seconds.
        time = (h * 60 + m) * 60 + s;
        Debug.LogError("Time : " + time + " " + productionDelay);

        // Elapsed seconds scaled to the 300-point bar: with a 3600 s cycle and 1800 s left, (3600
        // - 1800) * 300 / 3600 = 150, which is half full.
        double per = (productionDelay - time) * (300/productionDelay);

        barProgress.updateProgress(per);
        // Rebuilding from elapsed seconds credits the time the app was closed or paused: 1800
        // elapsed seconds at 0.5 per second gives 900.
        timerMoney = perSecondTimerMoney * (productionDelay - time);

        while (time > 0)
        {
            // One second's share of the bar; a 3600 s cycle advances it by 300 / 3600, about
            // 0.083, per tick.
            barProgress.setProgress(300/productionDelay);
            timerMoney += perSecondTimerMoney;
            time--;
            // The parts are not zero-padded, so 3725 seconds shows as 1:2:5.
            string hours = (time / 3600).ToString();
            string minutes = ((time % 3600) / 60).ToString();
            string seconds = ((time % 3600) % 60).ToString();
            timerTxt.text = hours + ":" + minutes + ":" + seconds;
            // WaitForSeconds runs on scaled game time, so a changed Time.timeScale changes the
            // tick rate.
            yield return new WaitForSeconds(1);
        }

        Debug.Log("Countdown Complete!");
        // Reaching zero in the foreground leads to the same full state as finding a passed
        // deadline on start.
        showCreditsPopup();
    }

    /// <summary>
    /// Starts a new cycle from now using the current bonus level's length, saves the deadline and
    /// restarts Countdown, which recomputes timerMoney from the new deadline.
    /// </summary>
    private void resetTimer() {
        
        OfflineProduct offlineProduct = GlobalData.getCurrentOfflineProduct();
        // Read again because increaseBallMoney can change the level and, with it, the cycle
        // length.
        productionDelay = offlineProduct.hour * 60 * 60;

        tempTime = DateTime.Now;
        nextProductionTime = DateTime.Now.AddSeconds(productionDelay);
        PlayerPrefs.SetString("BonusTimer", nextProductionTime.ToBinary().ToString());

        string countDownT = (nextProductionTime - DateTime.Now).ToString().Substring(0, 8);

        // The old countdown is stopped first; if two ran, each would add perSecondTimerMoney every
        // second.
        StopCoroutine("Countdown");
        StartCoroutine("Countdown", countDownT);
        
    }

    /// <summary>
    /// Game time stands still while the app is in the background, so on resume the countdown is
    /// restarted from the saved deadline, or the bonus shows as full once that has passed.
    /// </summary>
    void OnApplicationPause(bool pauseStatus)
    {
        if (pauseStatus)
        {
            return;
        }
        // Measured against the wall clock from the saved deadline, so time spent in the background
        // counts.
        string countDownT = (nextProductionTime - DateTime.Now).ToString().Substring(0, 8);
        // As in resetTimer, only one countdown may run at a time.
        StopCoroutine("Countdown");
        if (countDownT.Substring(0, 1).Equals("-"))
        {
            this.showCreditsPopup();
        }
        else
        {
            StartCoroutine("Countdown", countDownT);
        }
    }

    /// <summary>
    /// Marks the bonus as full: shows the collect button and sets the bar to 300, its full value.
    /// </summary>
    void showCreditsPopup()
    {
        timerFullButton.SetActive(true);
        barProgress.updateProgress(300);
    }

    void Update()
    {

        // Raw money, without the formatting helpers, refreshed every frame.
        countText.text = "$" + GlobalData.userMoney.ToString();
        
        perSecondCountText.text = "+ " + formatNumber(GlobalData.perSecondMoney) + "/second";

        // The number of coin objects tagged DOLLER in the scene right now; it sets the multiplier
        // once per second.
        int coinCount = GameObject.FindGameObjectsWithTag("DOLLER").Length;
       
        // Pays perSecondMoney once a second has passed. The leftover fraction is dropped because
        // lastUpdate is reset to now, so a 2.5 s frame pays only once.
        if (Time.time - lastUpdate >= 1)
        {
            GlobalData.userMoney += GlobalData.perSecondMoney;
            lastUpdate = Time.time;
            // Progress is saved on every payout, as well as in OnDestroy.
            GlobalData.saveUserPrefrence();

            setXCount(coinCount);
            // A leaves effect drops from y = 10 at a random x between -1 and 1 with each payout.
            GameObject newLeaves = Instantiate(Resources.Load("Prefeb/Leaves"), new Vector3(UnityEngine.Random.Range(-1f, 1f), 10, 0), Quaternion.identity) as GameObject;
            newLeaves.transform.SetParent(transform, false);
        }

        // Converting the accrued bonus to ulong rounds it to whole units for display.
        txtPerSecond.text = formateNumber(Convert.ToUInt64(timerMoney));

        // back button pressed
        if (Input.GetKeyDown(KeyCode.Escape)) {
            // With no window open, Escape quits; otherwise it closes the timer, IAP and store
            // windows together.
            if (!openWindow) {
                Application.Quit();
            } else {
                timerWindowPanel.SetActive(false);
                iapWindowPanel.SetActive(false);
                storeWindowPanel.SetActive(false);
                openWindow = false;
            }
        }
    }

    public void playUpgrade() {
        GetComponent<AudioSource>().Play();
    }
   
    void OnDestroy() {
        // Saves progress when this object is destroyed, for example when the scene unloads.
        GlobalData.saveUserPrefrence();
    }

    #region User Interface
    /*------- CashCliked System -------*/
    void OnMouseDown()
    {
       // Taps are ignored while a window is open, so they do not reach the scene behind it.
       if (!openWindow) {
           createNewCard();
           tapCount++;
       }
    }

    /// <summary>
    /// Spawns a coin at (0, -2, 0) under this object, a floating text at a random x within ±150
    /// inside textGroup, and a leaves effect. The coin is attached through parent and keeps its
    /// world position, while the text and leaves use SetParent with false and take their
    /// coordinates as local.
    /// </summary>
    public void createNewCard()
    {
        GameObject newCard = Instantiate(Resources.Load("Prefeb/doller"), new Vector3(0, -2, 0), Quaternion.identity) as GameObject;
        newCard.transform.parent = transform;

        GameObject go = Instantiate(Resources.Load("Prefeb/Text"), new Vector3(UnityEngine.Random.Range(150f, -150f), -300, 0), Quaternion.identity) as GameObject;
        go.transform.SetParent(textGroup.transform, false);

        GameObject newLeaves = Instantiate(Resources.Load("Prefeb/Leaves"), new Vector3(UnityEngine.Random.Range(-1f, 1f), 3, 0), Quaternion.identity) as GameObject;
        newLeaves.transform.SetParent(transform, false);
    }

    public void setCount() {
        // Adds one tap's earning times the multiplier; perClickMoney 5 with x = 3 adds 15.
        GlobalData.userMoney += GlobalData.perClickMoney * x;
    }

    /// <summary>
    /// The coin count picks the multiplier: 11 or more gives 4, 9 or 10 gives 3, 6 to 8 gives 2,
    /// and fewer gives 1. For example, 7 coins give 2X with color2.
    /// </summary>
    public void setXCount(int xc) {
        if (xc >= 11) {
            x = 4;
            camera.backgroundColor = color4;
        } else if (xc >= 9) {
            x = 3;
            camera.backgroundColor = color3;
        } else if (xc >= 6) {
            x = 2;
            camera.backgroundColor = color2;
        } else {
            x = 1;
            camera.backgroundColor = color1;
        }

        // x is above 1 only when xc is at least 6, so the label shows for multipliers 2 to 4 and
        // is cleared at 1.
        if (xc >= 6 && x > 1) {
            xCountText.text = x + "X";
        } else {
            xCountText.text = string.Empty;
        }
    }

    public void rewardedVideo() {
        AdsManager.instance.showRewardedVideo();
    }

    // STORE BUTTON

    public void showStoreWindow() {
        // Opening the store also asks AdsManager for an interstitial, as showTimerWindow does.
        openWindow = true;
        storeWindowPanel.SetActive(true);
        AdsManager.instance.showInterstitialAd();
    }

    public void closeStoreWindow() {
        openWindow = false;
        storeWindowPanel.SetActive(false);
    }

    public void showLeaderboard() {
        LeaderboardManager.instance.AddScoreToLeaderBorad();
    }

    public void showIAPWindow() {
        openWindow = true;
        iapWindowPanel.SetActive(true);
    }

    public void closeIAPWindow() {
        openWindow = false;
        iapWindowPanel.SetActive(false);
    }

    public void showTimerWindow() {
        openWindow = true;
        timerWindowPanel.SetActive(true);
        AdsManager.instance.showInterstitialAd();
    }

    public void closeTimerWindow() {
        openWindow = false;
        timerWindowPanel.SetActive(false);
    }

    /// <summary>
    /// The insufficient-cash popup does not change openWindow.
    /// </summary>
    public void closePopup() {
        insufficientWindowPanel.SetActive(false);
    }

    public void showRewardPopup(ulong r) {
        Debug.LogError("showRewardPopup received " + r);
        // r is shown through formatNumber, so a reward of 12,345 reads +$12K.
        rewardText.text = "+" + formatNumber(r);
        rewardWindowPanel.SetActive(true);
    }

    public void closeRewardPopup() {
        rewardWindowPanel.SetActive(false);
    }

    public void collectMoney() {
        // Same collection as collectBallMoney, but timerFullButton is left as it is.
        GlobalData.userMoney += Convert.ToUInt64(timerMoney);
        timerMoney = 0;
        resetTimer();
    }
    #endregion

    #region In House Shop

    /// <summary>
    /// Refreshes every shop row from GlobalData: the price and gain of the next purchase at the
    /// current level, plus the level. It runs at Start and after each purchase so the rows follow
    /// the new levels. Product ids 1 to 18 here match those used by the increase methods.
    /// </summary>
    private void setInHouseShop() {
		// ------- MONEY CLICK ------- 
		ParValueProduct parValue = GlobalData.getParValueProduct();
		txtMoneyClickPrice.text = formatNumber(parValue.price);
		txtMoneyClickGain.text = formatNumber(parValue.benefit) + "/Click";
		txtLevelMoneyClick.text = "Level : " + GlobalData.moneyClickLevel;

		// ------- FRUIT DISCOUNT ------- 
		AutoProduct product = GlobalData.getAutoProduct(1, GlobalData.fruitDiscountLevel);
		txtFruitDiscountPrice.text = formatNumber(product.price);
		txtFruitDiscountGain.text = "+" + formatNumber(product.benefit) + "/Sec";
		txtFruitDiscount.text = "Level : " + GlobalData.fruitDiscountLevel;

		// ------- EGGSALE ------- 
		product = GlobalData.getAutoProduct(2, GlobalData.eggSalerLevel);
		txtEggSalerPrice.text = formatNumber(product.price);
		txtEggSalerGain.text = "+" + formatNumber(product.benefit) + "/Sec";
		txtEggSaler.text = "Level : " + GlobalData.eggSalerLevel;

		// ------- HYPERCHICKEN ------- 
		product = GlobalData.getAutoProduct(3, GlobalData.hyperChickenLevel);
		txtHyperChickenPrice.text = formatNumber(product.price);
		txtHyperChickenGain.text = "+" + formatNumber(product.benefit) + "/Sec";
		txtHyperChicken.text = "Level : " + GlobalData.hyperChickenLevel;

		// ------- KONGFUNCHICKEN ------- 
		product = GlobalData.getAutoProduct(4, GlobalData.kongFuChickenLevel);
		txtKongFuChickenPrice.text = formatNumber(product.price);
		txtKongFuChickenGain.text = "+" + formatNumber(product.benefit) + "/Sec";
		txtKongFuChicken.text = "Level : " + GlobalData.kongFuChickenLevel;

		// ------- SUGAR INDUSTRY ------- 
		product = GlobalData.getAutoProduct(5, GlobalData.sugarIndustryLevel);
		txtSugarIndustryPrice.text = formatNumber(product.price);
		txtSugarIndustryGain.text = "+" + formatNumber(product.benefit) + "/Sec";
		txtSugarIndustry.text = "Level : " + GlobalData.sugarIndustryLevel;

		// ------- MILK SHAKE ------- 
		product = GlobalData.getAutoProduct(6, GlobalData.milkShakeLevel);
		txtMilkShakePrice.text = formatNumber(product.price);
		txtMilkShakeGain.text = "+" + formatNumber(product.benefit) + "/Sec";
		txtMilkShake.text = "Level : " + GlobalData.milkShakeLevel;

		// ------- RAD BULL ------- 
		product = GlobalData.getAutoProduct(7, GlobalData.radBullLevel);
		txtRadBullPrice.text = formatNumber(product.price);
		txtRadBullGain.text = "+" + formatNumber(product.benefit) + "/Sec";
		txtRadBull.text = "Level : " + GlobalData.radBullLevel;

		// ------- PHARMACY ------- 
		product = GlobalData.getAutoProduct(8, GlobalData.pharmacyLevel);
		txtPharmacyPrice.text = formatNumber(product.price);
		txtPharmacyGain.text = "+" + formatNumber(product.benefit) + "/Sec";
		txtPharmacy.text = "Level : " + GlobalData.pharmacyLevel;

		// ------- ELECTRIC ------- 
		product = GlobalData.getAutoProduct(9, GlobalData.electricLevel);
		txtElectricPrice.text = formatNumber(product.price);
		txtElectricGain.text = "+" + formatNumber(product.benefit) + "/Sec";
		txtElectric.text = "Level : " + GlobalData.electricLevel;

		// ------- PIRANHA ------- 
		product = GlobalData.getAutoProduct(10, GlobalData.piranhaLevel);
		txtPiranhaPrice.text = formatNumber(product.price);
		// Unlike the other rows, this gain goes through formateNumber, so it has no $ sign and can
		// show decimals such as 1.5K.
		txtPiranhaGain.text = "+" + formateNumber(product.benefit) + "/Sec";
		txtPiranha.text = "Level : " + GlobalData.piranhaLevel;

        // ------- GLOBAL BUSINESS ------- 
        product = GlobalData.getAutoProduct(11, GlobalData.globalBusinessLevel);
        txtGlobalBusinessPrice.text = formatNumber(product.price);
        txtGlobalBusinessGain.text = "+" + formatNumber(product.benefit) + "/Sec";
        txtGlobalBusiness.text = "Level : " + GlobalData.globalBusinessLevel;

        // ------- CIRCUS ------- 
        product = GlobalData.getAutoProduct(12, GlobalData.circusLevel);
        txtCircusPrice.text = formatNumber(product.price);
        txtCircusGain.text = "+" + formatNumber(product.benefit) + "/Sec";
        txtCircus.text = "Level : " + GlobalData.circusLevel;

        // ------- APONE COMPANY ------- 
        product = GlobalData.getAutoProduct(13, GlobalData.aponeCompanyLevel);
        txtAponeCompanyPrice.text = formatNumber(product.price);
        txtAponeCompanyGain.text = "+" + formatNumber(product.benefit) + "/Sec";
        txtAponeCompany.text = "Level : " + GlobalData.aponeCompanyLevel;

        // ------- GAME STATION ------- 
        product = GlobalData.getAutoProduct(14, GlobalData.gameStationLevel);
        txtGameStationPrice.text = formatNumber(product.price);
        txtGameStationGain.text = "+" + formatNumber(product.benefit) + "/Sec";
        txtGameStation.text = "Level : " + GlobalData.gameStationLevel;

        // ------- IMAGE TECH ------- 
        product = GlobalData.getAutoProduct(15, GlobalData.imageTechLevel);
        txtImageTechPrice.text = formatNumber(product.price);
        txtImageTechGain.text = "+" + formatNumber(product.benefit) + "/Sec";
        txtImageTech.text = "Level : " + GlobalData.imageTechLevel;

        // ------- TV TYCOON ------- 
        product = GlobalData.getAutoProduct(16, GlobalData.tVTycoonLevel);
        txtTVTycoonPrice.text = formatNumber(product.price);
        txtTVTycoonGain.text = "+" + formatNumber(product.benefit) + "/Sec";
        txtTVTycoon.text = "Level : " + GlobalData.tVTycoonLevel;

        // ------- FURNITURE ------- 
        product = GlobalData.getAutoProduct(17, GlobalData.furnitureLevel);
        txtFurniturePrice.text = formatNumber(product.price);
        txtFurnitureGain.text = "+" + formatNumber(product.benefit) + "/Sec";
        txtFurniture.text = "Level : " + GlobalData.furnitureLevel;

        // ------- TISLA FACTORY ------- 
        product = GlobalData.getAutoProduct(18, GlobalData.tislaFactoryLevel);
        txtTislaFactoryPrice.text = formatNumber(product.price);
        txtTislaFactoryGain.text = "+" + formatNumber(product.benefit) + "/Sec";
        txtTislaFactory.text = "Level : " + GlobalData.tislaFactoryLevel;
    }

	/// <summary>
	/// Fills the magic ball panel. The price shown is the next level's, while the gain, capacity
	/// and rate are the current level's. The per-hour figure is rounded to whole units, for example 1000
	/// over 3 h shows 333.
	/// </summary>
	public void setTimerPannel() {
		OfflineProduct current = GlobalData.getCurrentOfflineProduct();
		OfflineProduct next = GlobalData.getNextOfflineProduct();
		txtMagicBallPrice.text = formatNumber(next.price);
		txtMagicBallGain.text = "+" + formatNumber(Convert.ToUInt64(current.benefit / current.hour)) + "/hour";
		txtMagicBallCapacity.text = formatNumber(current.benefit);
		txtGain.text = formatNumber(current.benefit);
		txtMagicBallLevel.text = "Level : " + GlobalData.magicBallLevel;

        // pay per second
        perSecondTimerMoney = Convert.ToDouble(current.benefit) / productionDelay;

        // Logs the capacity, the cycle length and the resulting rate; 1000 over 10800 s gives
        // about 0.0926 per second.
        Debug.LogError("perSecondTimerMoney : " + current.benefit + " : " + productionDelay + " : " + perSecondTimerMoney);
	}

    // MONEY CLICK PANNEL

	public void increaseMoneyClick() {
		// If money covers the price of the next tap level, the price is taken, the level rises and
		// perClickMoney is replaced by the product's benefit rather than added to. Otherwise the
		// insufficient-cash popup opens.
		ParValueProduct product = GlobalData.getParValueProduct();
		if (GlobalData.userMoney >= product.price) {
			GetComponent<AudioSource>().Play();

			GlobalData.userMoney -= product.price;
			GlobalData.moneyClickLevel++;
			GlobalData.perClickMoney = product.benefit;
			setInHouseShop();
		} else {
            Debug.LogError("No enough cash!");
            insufficientWindowPanel.SetActive(true);
		}
	}

	public void increaseFruitDiscount() {
		// Every auto-product purchase follows this flow: the price is checked against money and
		// deducted, the level rises, and the product's benefit is added to perSecondMoney, so
		// benefit is this level's increase. setInHouseShop then shows the next level's row.
		AutoProduct product = GlobalData.getAutoProduct(1, GlobalData.fruitDiscountLevel);
		if (GlobalData.userMoney >= product.price) {
            GetComponent<AudioSource>().Play();

            GlobalData.userMoney -= product.price;
			GlobalData.fruitDiscountLevel++;
			GlobalData.perSecondMoney += product.benefit;
			setInHouseShop();
		} else {
            Debug.LogError("No enough cash!");
            insufficientWindowPanel.SetActive(true);
		}
	}

	public void increaseEggSaler() {
		// Same flow with product id 2 and eggSalerLevel.
		AutoProduct product = GlobalData.getAutoProduct(2, GlobalData.eggSalerLevel);
		if (GlobalData.userMoney >= product.price) {
            GetComponent<AudioSource>().Play();

            GlobalData.userMoney -= product.price;
			GlobalData.eggSalerLevel++;
			GlobalData.perSecondMoney += product.benefit;
			setInHouseShop();
		} else {
            Debug.LogError("No enough cash!");
            insufficientWindowPanel.SetActive(true);
		}
	}

	public void increaseHyperChicken() {
		AutoProduct product = GlobalData.getAutoProduct(3, GlobalData.hyperChickenLevel);
		if (GlobalData.userMoney >= product.price) {
            GetComponent<AudioSource>().Play();

            GlobalData.userMoney -= product.price;
			GlobalData.hyperChickenLevel++;
			GlobalData.perSecondMoney += product.benefit;
			setInHouseShop();
		} else {
            Debug.LogError("No enough cash!");
            insufficientWindowPanel.SetActive(true);
        }
	}

	public void increaseKongFuChicken() {
		// Same flow with product id 4; the id must stay paired with kongFuChickenLevel here and in
		// setInHouseShop.
		AutoProduct product = GlobalData.getAutoProduct(4, GlobalData.kongFuChickenLevel);
		if (GlobalData.userMoney >= product.price) {
            GetComponent<AudioSource>().Play();

            GlobalData.userMoney -= product.price;
			GlobalData.kongFuChickenLevel++;
			GlobalData.perSecondMoney += product.benefit;
			setInHouseShop();
		} else {
            Debug.LogError("No enough cash!");
            insufficientWindowPanel.SetActive(true);
		}
	}

	public void increaseSugarIndustry() {
		AutoProduct product = GlobalData.getAutoProduct(5, GlobalData.sugarIndustryLevel);
		if (GlobalData.userMoney >= product.price) {
            GetComponent<AudioSource>().Play();

            GlobalData.userMoney -= product.price;
			GlobalData.sugarIndustryLevel++;
			GlobalData.perSecondMoney += product.benefit;
			setInHouseShop();
		} else {
            Debug.LogError("No enough cash!");
            insufficientWindowPanel.SetActive(true);
		}
	}

	public void increaseMilkShake() {
		AutoProduct product = GlobalData.getAutoProduct(6, GlobalData.milkShakeLevel);
		if (GlobalData.userMoney >= product.price) {
            GetComponent<AudioSource>().Play();

            GlobalData.userMoney -= product.price;
			GlobalData.milkShakeLevel++;
			GlobalData.perSecondMoney += product.benefit;
			setInHouseShop();
		} else {
            Debug.LogError("No enough cash!");
            insufficientWindowPanel.SetActive(true);
		}
	}

	public void increaseRadBull() {
		AutoProduct product = GlobalData.getAutoProduct(7, GlobalData.radBullLevel);
		if (GlobalData.userMoney >= product.price) {
            GetComponent<AudioSource>().Play();

            GlobalData.userMoney -= product.price;
			GlobalData.radBullLevel++;
			GlobalData.perSecondMoney += product.benefit;
			setInHouseShop();
		} else {
            Debug.LogError("No enough cash!");
            insufficientWindowPanel.SetActive(true);
		}
	}

	public void increasePharmacy() {
		AutoProduct product = GlobalData.getAutoProduct(8, GlobalData.pharmacyLevel);
		if (GlobalData.userMoney >= product.price) {
            GetComponent<AudioSource>().Play();

            GlobalData.userMoney -= product.price;
			GlobalData.pharmacyLevel++;
			GlobalData.perSecondMoney += product.benefit;
			setInHouseShop();
		} else {
            Debug.LogError("No enough cash!");
            insufficientWindowPanel.SetActive(true);
		}
	}

	public void increaseElectric() {
		AutoProduct product = GlobalData.getAutoProduct(9, GlobalData.electricLevel);
		if (GlobalData.userMoney >= product.price) {
            GetComponent<AudioSource>().Play();

            GlobalData.userMoney -= product.price;
			GlobalData.electricLevel++;
			GlobalData.perSecondMoney += product.benefit;
			setInHouseShop();
		} else {
            Debug.LogError("No enough cash!");
            insufficientWindowPanel.SetActive(true);
		}
	}

	public void increasePiranha() {
		// Same flow with product id 10; only the shop row for this product is formatted
		// differently.
		AutoProduct product = GlobalData.getAutoProduct(10, GlobalData.piranhaLevel);
		if (GlobalData.userMoney >= product.price) {
            GetComponent<AudioSource>().Play();

            GlobalData.userMoney -= product.price;
			GlobalData.piranhaLevel++;
			GlobalData.perSecondMoney += product.benefit;
			setInHouseShop();
		} else {
            Debug.LogError("No enough cash!");
            insufficientWindowPanel.SetActive(true);
        }
    }

    public void increaseGlobalBusiness() {
        AutoProduct product = GlobalData.getAutoProduct(11, GlobalData.globalBusinessLevel);
        if (GlobalData.userMoney >= product.price) {
            GetComponent<AudioSource>().Play();

            GlobalData.userMoney -= product.price;
            GlobalData.globalBusinessLevel++;
            GlobalData.perSecondMoney += product.benefit;
            setInHouseShop();
        } else {
            Debug.LogError("No enough cash!");
            insufficientWindowPanel.SetActive(true);
        }
    }

    public void increaseCircus() {
        AutoProduct product = GlobalData.getAutoProduct(12, GlobalData.circusLevel);
        if (GlobalData.userMoney >= product.price) {
            GetComponent<AudioSource>().Play();

            GlobalData.userMoney -= product.price;
            GlobalData.circusLevel++;
            GlobalData.perSecondMoney += product.benefit;
            setInHouseShop();
        } else {
            Debug.LogError("No enough cash!");
            insufficientWindowPanel.SetActive(true);
        }
    }

    public void increaseAponeCompany() {
        AutoProduct product = GlobalData.getAutoProduct(13, GlobalData.aponeCompanyLevel);
        if (GlobalData.userMoney >= product.price) {
            GetComponent<AudioSource>().Play();

            GlobalData.userMoney -= product.price;
            GlobalData.aponeCompanyLevel++;
            GlobalData.perSecondMoney += product.benefit;
            setInHouseShop();
        } else {
            Debug.LogError("No enough cash!");
            insufficientWindowPanel.SetActive(true);
        }
    }

    public void increaseGameStation() {
        AutoProduct product = GlobalData.getAutoProduct(14, GlobalData.gameStationLevel);
        if (GlobalData.userMoney >= product.price) {
            GetComponent<AudioSource>().Play();

            GlobalData.userMoney -= product.price;
            GlobalData.gameStationLevel++;
            GlobalData.perSecondMoney += product.benefit;
            setInHouseShop();
        } else {
            Debug.LogError("No enough cash!");
            insufficientWindowPanel.SetActive(true);
        }
    }

    public void increaseImageTech() {
        AutoProduct product = GlobalData.getAutoProduct(15, GlobalData.imageTechLevel);
        if (GlobalData.userMoney >= product.price) {
            GetComponent<AudioSource>().Play();

            GlobalData.userMoney -= product.price;
            GlobalData.imageTechLevel++;
            GlobalData.perSecondMoney += product.benefit;
            setInHouseShop();
        } else {
            Debug.LogError("No enough cash!");
            insufficientWindowPanel.SetActive(true);
        }
    }

    public void increaseTVTycoon() {
        AutoProduct product = GlobalData.getAutoProduct(16, GlobalData.tVTycoonLevel);
        if (GlobalData.userMoney >= product.price) {
            GetComponent<AudioSource>().Play();

            GlobalData.userMoney -= product.price;
            GlobalData.tVTycoonLevel++;
            GlobalData.perSecondMoney += product.benefit;
            setInHouseShop();
        } else {
            Debug.LogError("No enough cash!");
            insufficientWindowPanel.SetActive(true);
        }
    }

    public void increaseFurniture() {
        AutoProduct product = GlobalData.getAutoProduct(17, GlobalData.furnitureLevel);
        if (GlobalData.userMoney >= product.price) {
            GetComponent<AudioSource>().Play();

            GlobalData.userMoney -= product.price;
            GlobalData.furnitureLevel++;
            GlobalData.perSecondMoney += product.benefit;
            setInHouseShop();
        } else {
            Debug.LogError("No enough cash!");
            insufficientWindowPanel.SetActive(true);
        }
    }

    public void increaseTislaFactory() {
        // Same flow with the last product id, 18, paired with tislaFactoryLevel.
        AutoProduct product = GlobalData.getAutoProduct(18, GlobalData.tislaFactoryLevel);
        if (GlobalData.userMoney >= product.price) {
            GetComponent<AudioSource>().Play();

            GlobalData.userMoney -= product.price;
            GlobalData.tislaFactoryLevel++;
            GlobalData.perSecondMoney += product.benefit;
            setInHouseShop();
        } else {
            Debug.LogError("No enough cash!");
            insufficientWindowPanel.SetActive(true);
        }
    }
    #endregion

    /// <summary>
    /// Returns 3 to the power n divided by 2, rounded down.
    /// </summary>
    public static ulong getNthNumber(ulong n) {
        ulong num = 3;
        for (ulong i = 0; i < n-1; i++) {
            num *= 3;
        }
        // For n = 3 the loop runs twice, so num is 27 and the result is 27 / 2 = 13; for n = 1 the
        // loop does not run and the result is 3 / 2 = 1.
        return num/2;
    }

	// Returns the nth prime number
	public static ulong nthPrime(ulong n) {
        // Tests each number from 2 upward and counts primes until n are found; n = 3 finds 2, 3
        // and 5 and returns 5.
        ulong i = 2;
        ulong pr = 0;
		while (pr < n) {
			if (isPrime(i)) {
				pr++;
			}
			i++;
		}
		// i has already been incremented past the last prime found, hence the minus 1; for n = 0
		// the loop never runs and the result is 1.
		return i - 1;
	}

	// Checks if the given number is prime
	private static bool isPrime(ulong n) {
		// Trial division by every number from 2 to n - 1, so the cost grows linearly with n;
		// nthPrime only calls it with values from 2 up.
		for (ulong i = 2; i < n; i++) {
			if (n % i == 0) {
				return false;
			}
		}
		return true;
	}
  
    #region IAP Button
	public void collectBallMoney() {
        Debug.LogError("collectBallMoney");
		// Accrued money is rounded to whole units. It is zeroed before the timer restarts so the
		// new cycle starts from nothing.
		GlobalData.userMoney += Convert.ToUInt64(timerMoney);
		timerMoney = 0;
		resetTimer();
		// A new cycle has started, so the full marker is hidden.
		timerFullButton.SetActive(false);
	}

	public void increaseBallMoney() {
		// The price is that of the next bonus level, matching the price shown in setTimerPannel.
		OfflineProduct product = GlobalData.getNextOfflineProduct();
		if (GlobalData.userMoney >= product.price) {
            GetComponent<AudioSource>().Play();

            GlobalData.userMoney -= product.price;
			GlobalData.magicBallLevel++;
			// resetTimer runs first so productionDelay holds the new level's length before
			// setTimerPannel divides by it. Uncollected bonus is not added here, and the restarted
			// countdown recomputes timerMoney from the new deadline.
			resetTimer();
			setTimerPannel();
		} else {
            Debug.LogError("No enough cash!");
            insufficientWindowPanel.SetActive(true);
		}
	}
    #endregion

    public void doubleCash() {
        Debug.LogError("buy doubleCash");
        // The purchase itself and any reward are left to IAPManager, as in doubleEarning and
        // cashBlast.
        IAPManager.instance.buy(SKU_DoubleCash);
    }
    public void doubleEarning() {
        Debug.LogError("buy doubleEarning");
        IAPManager.instance.buy(SKU_DoubleEarning);
    }
    public void cashBlast() {
        Debug.LogError("buy cashBlast");
        IAPManager.instance.buy(SKU_CashBlast);
    }

    #region Rate & More Game

    public void rateGame() {
        // Opens androidRateLink; this method makes no platform check, and moreGame opens
        // androidMoreGameLink the same way.
        Application.OpenURL(androidRateLink);
    }

    public void moreGame() {
        Application.OpenURL(androidMoreGameLink);
    }

    #endregion
    /// <summary>
    /// Divides by the largest fitting power of 1000 as a double and keeps the decimals, with no
    /// currency sign. For example, 3,800,000 gives 3.8M and 1,234,567 gives 1.234567M.
    /// </summary>
    public string formateNumber(ulong number) {
        //format 400,000 -> 400k, 3,800,000 -> 3.8M, 2,000,000,000 -> 2B, 1,600,000,000,000 -> 1.6T
        string result;
        // The comparisons are strict, so exactly 1000 prints as 1000 and 1001 prints as 1.001K.
        if (number > 1000000000000) {
            // Trillions
            result = (number / 1000000000000.0) + "T";
        } else if (number > 1000000000) {
            // Billions
            result = (number / 1000000000.0) + "B";
        } else if (number > 1000000) {
            // Millions
            result = (number / 1000000.0) + "M";
        } else if (number > 1000) {
            // Thousands
            result = (number / 1000.0) + "K";
        } else {
            result = number.ToString();
        }
        return result;
    }
    //format
    public string formatNumber(ulong bigNumber) {
        string currencySymbol = "$";
        string result;
        ulong previous;

        // bigNumber / 1000 is integer division done before the conversion, so the value is already
        // truncated and Round has nothing left to round; 12,999 gives 12.
        ulong numS1 = Convert.ToUInt64(Math.Round(Convert.ToDouble(bigNumber / 1000), 2));
        if ( numS1 >= 1) {
            result = currencySymbol + numS1 + "K"; 
            previous = numS1 * 1000;
        } else {
            // Values below 1000 are shown whole, such as $999.
            bigNumber = Convert.ToUInt64(Math.Round(Convert.ToDouble(bigNumber), 2));
            return (currencySymbol + bigNumber);
        }

        // Each step divides the previous whole count by 1000 again; the first step whose result is
        // 0 returns the label built so far. For example, 12,345,678,901 gives 12,345,678, then
        // 12,345, then 12, so the result is $12B.
        ulong numS2 = Convert.ToUInt64(Math.Round(Convert.ToDouble(numS1 / 1000), 2));
        if (numS2 >= 1) {
            result = currencySymbol + numS2 + "M"; 
            previous = Convert.ToUInt64((numS2) * Mathf.Pow(1000, 2));
        } else {
            return result;
        }

        ulong numS3 = Convert.ToUInt64(Math.Round(Convert.ToDouble(numS2 / 1000), 2));
        if (numS3 >= 1) {
            result = currencySymbol + numS3 + "B"; 
            previous = Convert.ToUInt64((numS3) * Mathf.Pow(1000, 3));
        } else {
            return result;
        }

        ulong numS4 = Convert.ToUInt64(Math.Round(Convert.ToDouble(numS3 / 1000), 2));
        if (numS4 >= 1) {
            // Above billions the suffixes combine into KB, MB and BB, each step being 1000 times
            // the one before.
            result = currencySymbol + numS4 + "KB"; 
            previous = Convert.ToUInt64((numS4) * Mathf.Pow(1000, 4));
        } else {
            return result;
        }

        ulong numS5 = Convert.ToUInt64(Math.Round(Convert.ToDouble(numS4 / 1000), 2));
        if (numS5 >= 1) {
            result = currencySymbol + numS5 + "MB"; 
            previous = Convert.ToUInt64((numS5) * Mathf.Pow(1000, 5));
        } else {
            return result;
        }

        ulong numS6 = Convert.ToUInt64(Math.Round(Convert.ToDouble(numS5 / 1000), 2));
        if (numS6 >= 1) {
            result = currencySymbol + numS6 + "BB"; 
            previous = Convert.ToUInt64((numS6) * Mathf.Pow(1000, 6));
        } else {
            return result;
        }

        // The largest ulong passes every step and ends as $18BB.
        return result;
    }
}

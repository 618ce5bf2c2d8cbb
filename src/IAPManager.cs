/*
 * Runs in-app billing through OpenIAB against the Google store only and turns completed purchases
 * into game rewards. Start copies the product ids, cash amount and store key from GameManager and
 * initialises billing, while OnEnable attaches handlers to OpenIABEventManager's static events.
 * Once billing is reported as supported, the inventory is queried and every owned product among
 * the three is consumed so it can be bought again. A successful purchase queries the inventory
 * again, then applies the matching reward to GlobalData, turns ads off and saves.
 */
using UnityEngine;
using System.Collections.Generic;
using OnePF;


public class IAPManager:MonoBehaviour {

	const string SKU = "com.android.test";

	string SKU_DoubleCash = string.Empty;
	string SKU_DoubleEarning = string.Empty;
	string SKU_CashBlast = string.Empty;

	/// <summary>
	/// Assigned in Awake so other scripts can reach buy; the most recently awakened instance wins.
	/// </summary>
	public static IAPManager instance;

	/// <summary>
	/// Amount added to userMoney by the cash blast purchase, copied from GameManager in Start.
	/// </summary>
	ulong cashBlast;
	
	bool _isInitialized = false;
	Inventory _inventory;
	
	void Awake() {
		instance = this;
	}
	
	// Use this for initialization
	void Start ()
	{
		// Needs GameManager.instance to be assigned before this Start runs.
		SKU_DoubleCash = GameManager.instance.SKU_DoubleCash;
		SKU_DoubleEarning = GameManager.instance.SKU_DoubleEarning;
		SKU_CashBlast = GameManager.instance.SKU_CashBlast;
		cashBlast = GameManager.instance.cashBlastAmount;

		string key=GameManager.instance.googlePublicKey;
		Options options = new Options();
		options.checkInventory = true;
		options.verifyMode = OptionsVerifyMode.VERIFY_EVERYTHING;
		options.prefferedStoreNames = new string[] {OpenIAB_Android.STORE_GOOGLE};
		options.availableStoreNames = new string[] {OpenIAB_Android.STORE_GOOGLE};
		options.storeKeys = new Dictionary<string, string> {
			{OpenIAB_Android.STORE_GOOGLE, key}

		};
		options.storeSearchStrategy = SearchStrategy.INSTALLER_THEN_BEST_FIT;
		// Each id maps to itself for the Google store.
		OpenIAB.mapSku(SKU_DoubleCash, OpenIAB_Android.STORE_GOOGLE, SKU_DoubleCash);
		OpenIAB.mapSku(SKU_DoubleEarning, OpenIAB_Android.STORE_GOOGLE, SKU_DoubleEarning);
		OpenIAB.mapSku(SKU_CashBlast, OpenIAB_Android.STORE_GOOGLE, SKU_CashBlast);

		// The outcome arrives later as billingSupportedEvent or billingNotSupportedEvent,
		// subscribed in OnEnable.
		OpenIAB.init(options);
	}
	
	// Update is called once per frame
	void Update () {
	}

	// billing
	void OnEnable() {
		// These are static events, so OnDisable removes every handler added here; otherwise a
		// disabled or destroyed instance would keep receiving callbacks.
		OpenIABEventManager.billingSupportedEvent += billingSupportedEvent;
		OpenIABEventManager.billingNotSupportedEvent += billingNotSupportedEvent;
		OpenIABEventManager.queryInventorySucceededEvent += queryInventorySucceededEvent;
		OpenIABEventManager.queryInventoryFailedEvent += queryInventoryFailedEvent;
		OpenIABEventManager.purchaseSucceededEvent += purchaseSucceededEvent;
		OpenIABEventManager.purchaseFailedEvent += purchaseFailedEvent;
		OpenIABEventManager.consumePurchaseSucceededEvent += consumePurchaseSucceededEvent;
		OpenIABEventManager.consumePurchaseFailedEvent += consumePurchaseFailedEvent;
	}
	
	void OnDisable() {
		OpenIABEventManager.billingSupportedEvent -= billingSupportedEvent;
		OpenIABEventManager.billingNotSupportedEvent -= billingNotSupportedEvent;
		OpenIABEventManager.queryInventorySucceededEvent -= queryInventorySucceededEvent;
		OpenIABEventManager.queryInventoryFailedEvent -= queryInventoryFailedEvent;
		OpenIABEventManager.purchaseSucceededEvent -= purchaseSucceededEvent;
		OpenIABEventManager.purchaseFailedEvent -= purchaseFailedEvent;
		OpenIABEventManager.consumePurchaseSucceededEvent -= consumePurchaseSucceededEvent;
		OpenIABEventManager.consumePurchaseFailedEvent -= consumePurchaseFailedEvent;
	}
	
	void billingSupportedEvent() {
		_isInitialized = true;
		Debug.Log("billingSupportedEvent");
		// The inventory query here starts the consume pass in queryInventorySucceededEvent.
		OpenIAB.queryInventory();
		
	}
	void billingNotSupportedEvent(string error) {
		Debug.Log("billingNotSupportedEvent: " + error);
	}
	/// <summary>
	/// Keeps the last non-null inventory, then consumes each of the three products found owned so
	/// they can be purchased again. The consume results are only logged.
	/// </summary>
	void queryInventorySucceededEvent(Inventory inventory) {
		Debug.Log("queryInventorySucceededEvent: " + inventory);
		if (inventory != null) {
			Debug.LogError (inventory.ToString ());
			_inventory = inventory;
		}

		if (_inventory != null && _inventory.HasPurchase (SKU_DoubleCash)) {
			OpenIAB.consumeProduct (inventory.GetPurchase (SKU_DoubleCash));
		}

		if (_inventory != null && _inventory.HasPurchase (SKU_DoubleEarning)) {
			OpenIAB.consumeProduct (inventory.GetPurchase (SKU_DoubleEarning));
		}

		if (_inventory != null && _inventory.HasPurchase (SKU_CashBlast)) {
			OpenIAB.consumeProduct (inventory.GetPurchase (SKU_CashBlast));
		}


	}

	void queryInventoryFailedEvent(string error) {
		Debug.Log("queryInventoryFailedEvent: " + error);
	}
	void purchaseSucceededEvent(Purchase purchase) {
		Debug.Log("purchaseSucceededEvent: " + purchase);
		
		Debug.Log ("PURCHASED:" + purchase.ToString());
		getPurchasedProduct (purchase);
	}
	void purchaseFailedEvent(int errorCode, string errorMessage) {
		Debug.Log("purchaseFailedEvent: " + errorMessage);
	}
	void consumePurchaseSucceededEvent(Purchase purchase) {
		Debug.Log("consumePurchaseSucceededEvent: " + purchase);
	}
	void consumePurchaseFailedEvent(string error) {
		Debug.Log("consumePurchaseFailedEvent: " + error);
	}

	/// <summary>
	/// Queries the inventory first so the product just bought is consumed by the handler above. The
	/// reward is chosen by the literal purchase id, not the configured SKU fields. An id matching
	/// no case still plays the upgrade effect but changes no state. Each case saves at once so the
	/// reward survives a restart; for example, doublecash turns 5000 into 10000.
	/// </summary>
	void getPurchasedProduct(Purchase purchase)
	{
		OpenIAB.queryInventory ();

		GameManager.instance.playUpgrade();

		switch (purchase.Sku) {
		case "com.midetia.rain.dollar.doublecash":
			GlobalData.userMoney *= 2;
			GlobalData.showAds = false;
			GlobalData.saveUserPrefrence();
			break;
		case "com.midetia.rain.dollar.doubleearning":
			GlobalData.perClickMoney *= 2;
			GlobalData.showAds = false;
			GlobalData.saveUserPrefrence();
			break;
		case "com.midetia.rain.dollar.cashblast":
			GlobalData.userMoney += cashBlast;
			GlobalData.showAds = false;
			GlobalData.saveUserPrefrence();
			break;

		}
	}

	/// <summary>
	/// Starts a purchase with an empty payload; the outcome returns through purchaseSucceededEvent
	/// or purchaseFailedEvent.
	/// </summary>
	public void buy(string productID)
	{
		OpenIAB.purchaseProduct (productID, string.Empty);
	}
}

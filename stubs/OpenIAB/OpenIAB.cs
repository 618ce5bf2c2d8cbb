// Stand-in for the OpenIAB in-app billing plug-in. No store's billing service can be reached here,
// so nothing is ever paid: purchaseProduct always answers unpaid. payForTests is for the tests
// alone: it plays the store's answer to a payment.
using System;
using System.Collections.Generic;

namespace OnePF {

	public enum OptionsVerifyMode { VERIFY_EVERYTHING }

	public enum SearchStrategy { INSTALLER_THEN_BEST_FIT }

	public class Options {
		public bool checkInventory;
		public OptionsVerifyMode verifyMode;
		public string[] prefferedStoreNames;
		public string[] availableStoreNames;
		public Dictionary<string, string> storeKeys;
		public SearchStrategy storeSearchStrategy;
	}

	public class OpenIAB_Android {
		public const string STORE_GOOGLE = "com.google.play";
	}

	public class Purchase {
		public string Sku;

		public override string ToString() {
			return "Purchase " + Sku;
		}
	}

	public class Inventory {
		readonly List<Purchase> purchases;

		internal Inventory(List<Purchase> purchases) {
			this.purchases = purchases;
		}

		public bool HasPurchase(string sku) {
			return GetPurchase(sku) != null;
		}

		public Purchase GetPurchase(string sku) {
			return purchases.Find(p => p.Sku == sku);
		}

		public override string ToString() {
			return "Inventory [" + string.Join(", ", purchases.ConvertAll(p => p.Sku)) + "]";
		}
	}

	public class OpenIABEventManager {
		public static Action billingSupportedEvent;
		public static Action<string> billingNotSupportedEvent;
		public static Action<Inventory> queryInventorySucceededEvent;
		public static Action<string> queryInventoryFailedEvent;
		public static Action<Purchase> purchaseSucceededEvent;
		public static Action<int, string> purchaseFailedEvent;
		public static Action<Purchase> consumePurchaseSucceededEvent;
		public static Action<string> consumePurchaseFailedEvent;
	}

	public class OpenIAB {
		static readonly Dictionary<string, string> storeSkus = new Dictionary<string, string>();
		static readonly List<Purchase> owned = new List<Purchase>();

		public static void mapSku(string sku, string storeName, string storeSku) {
			storeSkus[sku] = storeName + "/" + storeSku;
		}

		/// <summary>
		/// This stub ignores the options and raises billingSupportedEvent at once. The real OpenIAB
		/// sets billing up with these options and reports later.
		/// </summary>
		public static void init(Options options) {
			OpenIABEventManager.billingSupportedEvent?.Invoke();
		}

		public static void queryInventory() {
			OpenIABEventManager.queryInventorySucceededEvent?.Invoke(new Inventory(new List<Purchase>(owned)));
		}

		public static void consumeProduct(Purchase purchase) {
			// Only the same Purchase instance is removed, since Purchase uses reference equality.
			// A copy with an equal Sku fails to consume here.
			if (owned.Remove(purchase)) {
				OpenIABEventManager.consumePurchaseSucceededEvent?.Invoke(purchase);
			} else {
				OpenIABEventManager.consumePurchaseFailedEvent?.Invoke("not owned: " + purchase);
			}
		}

		public static void purchaseProduct(string sku, string developerPayload) {
			string storeSku;
			storeSkus.TryGetValue(sku, out storeSku);
			OpenIABEventManager.purchaseFailedEvent?.Invoke(1, "unpaid: no payment was made for " + (storeSku ?? sku));
		}

		/// <summary>
		/// For tests alone: the store's answer once the product is paid. The purchase stays owned
		/// until it is consumed.
		/// </summary>
		public static void payForTests(string sku) {
			Purchase purchase = new Purchase { Sku = sku };
			owned.Add(purchase);
			OpenIABEventManager.purchaseSucceededEvent?.Invoke(purchase);
		}
	}
}

/*
 * Holds the game's mutable state as static fields plus the fixed price tables, and saves or
 * restores that state through PlayerPrefs. The static constructor fills three ArrayList tables
 * once, and the getters index them using the player's level fields. saveUserPrefrence writes every
 * state field as a string under a User_ key, and loadUserPrefrence parses the same keys back. A
 * new field therefore needs a line in both methods to persist.
 */
using System;
using UnityEngine;
using System.Collections;

public class GlobalData  : MonoBehaviour
{
	/// <summary>
	/// The purchase handler in IAPManager sets this false for every rewarded purchase it
	/// recognises.
	/// </summary>
	static internal bool showAds = true;
	/// <summary>
	/// 5000 applies only until loadUserPrefrence runs; after that, a missing saved key yields 0
	/// instead.
	/// </summary>
	static internal ulong userMoney = 5000;
	static internal ulong perClickMoney = 1;
	static internal ulong perSecondMoney = 1;
	/// <summary>
	/// Levels start at 1, and the getters subtract 1 to get a table index, so level 1 selects row
	/// 0.
	/// </summary>
	static internal ulong magicBallLevel = 1;

	/// <summary>
	/// One level per upgrade line, each saved under its own key. Level 1 is the base price in
	/// getAutoProduct, since 1.3 to the power 0 is 1.
	/// </summary>
	static internal ulong moneyClickLevel = 1;
	static internal ulong fruitDiscountLevel = 1;
	static internal ulong eggSalerLevel = 1;
	static internal ulong hyperChickenLevel = 1;
	static internal ulong kongFuChickenLevel = 1;
	static internal ulong sugarIndustryLevel = 1;
	static internal ulong milkShakeLevel = 1;
	static internal ulong radBullLevel = 1;
	static internal ulong pharmacyLevel = 1;
	static internal ulong electricLevel = 1;
	static internal ulong piranhaLevel = 1;
	static internal ulong globalBusinessLevel = 1;
	static internal ulong circusLevel = 1;
	static internal ulong aponeCompanyLevel = 1;
	static internal ulong gameStationLevel = 1;
	static internal ulong imageTechLevel = 1;
	static internal ulong tVTycoonLevel = 1;
	static internal ulong furnitureLevel = 1;
	static internal ulong tislaFactoryLevel = 1;

	/// <summary>
	/// These are filled once by the static constructor. ArrayList stores object, so every read
	/// casts back to the row type.
	/// </summary>
	static internal ArrayList autoProduct;
	static internal ArrayList offlineProduct;
	static internal ArrayList parValueProduct;


	/// <summary>
	/// Builds a new AutoProduct from row idx with the base price scaled by 1.3 per level above 1;
	/// the table row keeps its base price. Example: row 1 (base 80) at level 3 gives 80 × 1.69 =
	/// 135.2, which Convert.ToUInt64 rounds to 135. The multiplication is done in float, so large
	/// base prices keep only about seven significant digits. idx must be within the 20 rows.
	/// </summary>
	static public AutoProduct getAutoProduct(int idx, ulong level)
	{
		AutoProduct product = (AutoProduct)autoProduct[idx];
		ulong price = Convert.ToUInt64(product.price * Mathf.Pow(1.3f, level - 1));
		return new AutoProduct (product.name, price, product.benefit);
	}

	/// <summary>
	/// Runs once, before any static member is first used, so the tables exist before any getter
	/// reads them. Row order is the index contract the getters depend on, so rows must not be
	/// reordered or removed.
	/// </summary>
	static GlobalData()
	{
		// Twenty rows of name, base price and benefit per upgrade line.
		ArrayList autoTemp = new ArrayList();
		autoTemp.Add(new AutoProduct("Money Click", 1000, 5));
		autoTemp.Add(new AutoProduct("Fruit Discount", 80, 1));
		autoTemp.Add(new AutoProduct("Egg Saler", 400, 2));
		autoTemp.Add(new AutoProduct("Hyper Chicken", 1600, 3));
		autoTemp.Add(new AutoProduct("Kong Fu Chicken", 8000, 16));
		autoTemp.Add(new AutoProduct("Sugar Industry", 39000, 50));
		autoTemp.Add(new AutoProduct("Milk Shake", 156000, 200));
		autoTemp.Add(new AutoProduct("Rud Bull", 650000, 833));
		autoTemp.Add(new AutoProduct("Parasol Pharmacy", 1620000, 3050));
		autoTemp.Add(new AutoProduct("\"Shiny\"Electric", 3250000, 10550));
		autoTemp.Add(new AutoProduct("Piranha Extract", 5200000, 27770));
		autoTemp.Add(new AutoProduct("Global Business", 48750000, 72220));
		autoTemp.Add(new AutoProduct("Circus", 520000000, 2250000));
		autoTemp.Add(new AutoProduct("Aphone Company", 7800000000, 9720000));
		autoTemp.Add(new AutoProduct("Game Station", 650000000000, 277770000));
		autoTemp.Add(new AutoProduct("Image Technology", 22000000000000, 13330000000));
		autoTemp.Add(new AutoProduct("TV Tycoon", 96500000000000, 55550000000));
		autoTemp.Add(new AutoProduct("\"Soft\" Furniture", 1200000000000000, 122220000000));
		autoTemp.Add(new AutoProduct("\"Tisla\" Factory", 26000000000000000, 13050000000000));
		autoTemp.Add(new AutoProduct("Offshore Oil", 390000000000000000, 2130000000000000));
		GlobalData.autoProduct = autoTemp;

		// Twenty-four rows of price, benefit and hour value; row n serves magicBallLevel n + 1.
		ArrayList offlineTemp = new ArrayList();
		offlineTemp.Add(new OfflineProduct(80,600,0.15f));
		offlineTemp.Add(new OfflineProduct(400,1200,0.30f));
		offlineTemp.Add(new OfflineProduct(1600,3600,0.50f));
		offlineTemp.Add(new OfflineProduct(8000,19200,0.75f));
		offlineTemp.Add(new OfflineProduct(12000,32000,1.00f));
		offlineTemp.Add(new OfflineProduct(19000,46000,1.50f));
		offlineTemp.Add(new OfflineProduct(28000,54000,2.00f));
		offlineTemp.Add(new OfflineProduct(39000,60000,2.00f));
		offlineTemp.Add(new OfflineProduct(85000,150000,4.00f));
		offlineTemp.Add(new OfflineProduct(156000,240000,6.00f));
		offlineTemp.Add(new OfflineProduct(650000,999600,6.00f));
		offlineTemp.Add(new OfflineProduct(1620000,3660000,6.00f));
		offlineTemp.Add(new OfflineProduct(3250000,12660000,8.50f));
		offlineTemp.Add(new OfflineProduct(5200000,33330000,8.50f));
		offlineTemp.Add(new OfflineProduct(48750000,86700000,8.50f));
		offlineTemp.Add(new OfflineProduct(520000000,2700000000,8.50f));
		offlineTemp.Add(new OfflineProduct(7800000000,11700000000,8.50f));
		offlineTemp.Add(new OfflineProduct(132600000000,58500000000,10.00f));
		offlineTemp.Add(new OfflineProduct(650000000000,334000000000,10.00f));
		offlineTemp.Add(new OfflineProduct(22000000000000,16000000000000,10.00f));
		offlineTemp.Add(new OfflineProduct(96500000000000,66660000000000,10.00f));
		offlineTemp.Add(new OfflineProduct(1200000000000000,146700000000000,10.00f));
		offlineTemp.Add(new OfflineProduct(26000000000000000,15660000000000000,12.00f));
		offlineTemp.Add(new OfflineProduct(390000000000000000,2556000000000000000,12.00f));
		GlobalData.offlineProduct = offlineTemp;

		// Fourteen rows of price and benefit; row n serves moneyClickLevel n + 1.
		ArrayList parValueTemp = new ArrayList();
		parValueTemp.Add(new ParValueProduct(500,2));
		parValueTemp.Add(new ParValueProduct(17050,10));
		parValueTemp.Add(new ParValueProduct(341250,100));
		parValueTemp.Add(new ParValueProduct(6800000,1000));
		parValueTemp.Add(new ParValueProduct(102350000,10000));
		parValueTemp.Add(new ParValueProduct(1365000000,100000));
		parValueTemp.Add(new ParValueProduct(18200000000,1000000));
		parValueTemp.Add(new ParValueProduct(273000000000,10000000));
		parValueTemp.Add(new ParValueProduct(4095000000000,100000000));
		parValueTemp.Add(new ParValueProduct(56850000000000,1000000000));
		parValueTemp.Add(new ParValueProduct(628100000000000,10000000000));
		parValueTemp.Add(new ParValueProduct(8850000000000000,100000000000));
		parValueTemp.Add(new ParValueProduct(152500000000000000,1000000000000));
		parValueTemp.Add(new ParValueProduct(2412500000000000000,10000000000000));
		GlobalData.parValueProduct = parValueTemp;

	}

	/// <summary>
	/// Maps magicBallLevel to its row: level 1 gives row 0. Level 0 gives -1 and returns null. A
	/// level past the table reads one row below its index, so magicBallLevel 25 gives index 24 and
	/// reads row 23, the last.
	/// </summary>
	static public OfflineProduct getCurrentOfflineProduct()
	{
		int level = (int)magicBallLevel - 1;
		if (level < 0) {
			return null;
		}
		OfflineProduct product;
		if (level >= offlineProduct.Count) {
			product = (OfflineProduct)offlineProduct [level - 1];
		} else {
			product = (OfflineProduct)offlineProduct [level];
		}
		return product;
	}

	/// <summary>
	/// Returns the row after the current level's row, or null once there is none. Example:
	/// magicBallLevel 24 gives index 24, equal to Count, so the result is null.
	/// </summary>
	static public OfflineProduct getNextOfflineProduct()
	{
		int level = (int)magicBallLevel - 1;
		level++;
		if (level >= offlineProduct.Count) {
			return null;
		}
		return (OfflineProduct)offlineProduct [level];
	}

	/// <summary>
	/// Same mapping as getCurrentOfflineProduct, driven by moneyClickLevel: level 1 gives row 0,
	/// level 0 returns null, and level 15 reads row 13, the last.
	/// </summary>
	static public ParValueProduct getParValueProduct()
	{
		int level = (int)moneyClickLevel - 1;
		if (level < 0) {
			return null;
		}
		ParValueProduct product;
		if (level >= parValueProduct.Count) {
			product = (ParValueProduct)parValueProduct [level - 1];
		} else {
			product = (ParValueProduct)parValueProduct [level];
		}
		return product;
	}

	/// <summary>
	/// Stores each field as a string, so ulong values beyond int range are kept exactly.
	/// PlayerPrefs.Save is not called here, so writing to disk is left to Unity's own PlayerPrefs
	/// handling.
	/// </summary>
	static public void saveUserPrefrence()
	{

        PlayerPrefs.SetString("User_showAds", showAds.ToString ());
		PlayerPrefs.SetString ("User_MONEY", userMoney.ToString ());
		PlayerPrefs.SetString ("User_perClickMoney", perClickMoney.ToString ());
		PlayerPrefs.SetString ("User_perSecondMoney", perSecondMoney.ToString ());

		PlayerPrefs.SetString ("User_moneyClickLevel", moneyClickLevel.ToString ());
		PlayerPrefs.SetString ("User_fruitDiscountLevel", fruitDiscountLevel.ToString ());
		PlayerPrefs.SetString ("User_eggSalerLevel", eggSalerLevel.ToString ());
		PlayerPrefs.SetString ("User_hyperChickenLevel", hyperChickenLevel.ToString ());
		PlayerPrefs.SetString ("User_kongFuChickenLevel", kongFuChickenLevel.ToString ());
		PlayerPrefs.SetString ("User_sugarIndustryLevel", sugarIndustryLevel.ToString ());
		PlayerPrefs.SetString ("User_milkShakeLevel", milkShakeLevel.ToString ());
		PlayerPrefs.SetString ("User_radBullLevel", radBullLevel.ToString ());
		PlayerPrefs.SetString ("User_pharmacyLevel", pharmacyLevel.ToString ());
		PlayerPrefs.SetString ("User_electricLevel", electricLevel.ToString ());
		PlayerPrefs.SetString ("User_piranhaLevel", piranhaLevel.ToString ());
		PlayerPrefs.SetString ("User_globalBusinessLevel", globalBusinessLevel.ToString ());
		PlayerPrefs.SetString ("User_circusLevel", circusLevel.ToString ());
		PlayerPrefs.SetString ("User_aponeCompanyLevel", aponeCompanyLevel.ToString ());
		PlayerPrefs.SetString ("User_gameStationLevel", gameStationLevel.ToString ());
		PlayerPrefs.SetString ("User_imageTechLevel", imageTechLevel.ToString ());
		PlayerPrefs.SetString ("User_tVTycoonLevel", tVTycoonLevel.ToString ());
		PlayerPrefs.SetString ("User_furnitureLevel", furnitureLevel.ToString ());
		PlayerPrefs.SetString ("User_tislaFactoryLevel", tislaFactoryLevel.ToString ());
		PlayerPrefs.SetString ("User_magicBallLevel", magicBallLevel.ToString ());
	}

	/// <summary>
	/// Overwrites every field from the same keys. Missing keys fall back to defaults: showAds keeps
	/// its current value, money becomes 0, and rates and levels become 1. ulong.Parse throws on a
	/// stored value that is not a non-negative integer, leaving the fields read before it already
	/// changed.
	/// </summary>
	static public void loadUserPrefrence()
	{
        // bool.ToString writes "True" or "False", which Convert.ToBoolean reads back.
        showAds = System.Convert.ToBoolean(PlayerPrefs.GetString("User_showAds", showAds.ToString()));
		userMoney = ulong.Parse(PlayerPrefs.GetString("User_MONEY", "0"));
		perClickMoney = ulong.Parse(PlayerPrefs.GetString("User_perClickMoney", "1"));
		perSecondMoney = ulong.Parse(PlayerPrefs.GetString("User_perSecondMoney", "1"));

		moneyClickLevel = ulong.Parse(PlayerPrefs.GetString("User_moneyClickLevel", "1"));
		fruitDiscountLevel = ulong.Parse(PlayerPrefs.GetString("User_fruitDiscountLevel", "1"));
		eggSalerLevel = ulong.Parse(PlayerPrefs.GetString("User_eggSalerLevel", "1"));
		hyperChickenLevel = ulong.Parse(PlayerPrefs.GetString("User_hyperChickenLevel", "1"));
		kongFuChickenLevel = ulong.Parse(PlayerPrefs.GetString("User_kongFuChickenLevel", "1"));
		sugarIndustryLevel = ulong.Parse(PlayerPrefs.GetString("User_sugarIndustryLevel", "1"));
		milkShakeLevel = ulong.Parse(PlayerPrefs.GetString("User_milkShakeLevel", "1"));
		radBullLevel = ulong.Parse(PlayerPrefs.GetString("User_radBullLevel", "1"));
		pharmacyLevel = ulong.Parse(PlayerPrefs.GetString("User_pharmacyLevel", "1"));
		electricLevel = ulong.Parse(PlayerPrefs.GetString("User_electricLevel", "1"));
		piranhaLevel = ulong.Parse(PlayerPrefs.GetString("User_piranhaLevel", "1"));
		globalBusinessLevel = ulong.Parse(PlayerPrefs.GetString("User_globalBusinessLevel", "1"));
		circusLevel = ulong.Parse(PlayerPrefs.GetString("User_circusLevel", "1"));
		aponeCompanyLevel = ulong.Parse(PlayerPrefs.GetString("User_aponeCompanyLevel", "1"));
		gameStationLevel = ulong.Parse(PlayerPrefs.GetString("User_gameStationLevel", "1"));
		imageTechLevel = ulong.Parse(PlayerPrefs.GetString("User_imageTechLevel", "1"));
		tVTycoonLevel = ulong.Parse(PlayerPrefs.GetString("User_tVTycoonLevel", "1"));
		furnitureLevel = ulong.Parse(PlayerPrefs.GetString("User_furnitureLevel", "1"));
		tislaFactoryLevel = ulong.Parse(PlayerPrefs.GetString("User_tislaFactoryLevel", "1"));
		magicBallLevel = ulong.Parse(PlayerPrefs.GetString("User_magicBallLevel", "1"));

	}
}

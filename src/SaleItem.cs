using UnityEngine;
using System;

/// <summary>
/// A store package bought with real money; its reward is paid out on purchase and the purchase is
/// counted on the player.
/// </summary>
public class SaleItem : GameData {
	public const string TYPE = "saleItem";
	public const string FILE = "saleItem";

	private const string PURCHASE_PREFIX = "purchase_";

	public enum Category {
		boost,
		credits,
		premium
	}

	public string name;
	public string description;
	public string icon;
	public string saleText;
	public Category category;
	public float cost;
	public string android_sku;
	public string kindle_sku;
	public bool unique;
	public bool restorable;
	public bool showInStore;
	public Reward reward;

	public SaleItem(string id, JSONObject obj) : base(id, obj) {
		name = Loc.c(JSONUtils.getString(obj, "name", string.Empty));
		description = Loc.c(JSONUtils.getString(obj, "description", string.Empty));
		icon = JSONUtils.getString(obj, "icon", string.Empty);
		saleText = Loc.c(JSONUtils.getString(obj, "saleText", string.Empty));
		category = (Category)Enum.Parse(typeof(Category), JSONUtils.getString(obj, "category", "boost"));
		cost = JSONUtils.getFloat(obj, "cost", 0f);
		android_sku = JSONUtils.getString(obj, "android_sku", string.Empty);
		kindle_sku = JSONUtils.getString(obj, "kindle_sku", string.Empty);
		unique = JSONUtils.getBool(obj, "unique", false);
		restorable = JSONUtils.getBool(obj, "restorable", false);
		showInStore = JSONUtils.getBool(obj, "showInStore", true);
		reward = new Reward();
		reward.parseJSON(obj["reward"]);
	}

	public bool playerHasPurchased(Player player) {
		return player.getCounter(PURCHASE_PREFIX + id) > 0;
	}

	/// <summary>
	/// A unique item is bought once; others any number of times.
	/// </summary>
	public bool playerCanPurchaseMore(Player player) {
		return !unique || !playerHasPurchased(player);
	}

	public void rewardPlayer(Player player) {
		reward.doRewards(player, "store", id);
		player.setCounter(PURCHASE_PREFIX + id, player.getCounter(PURCHASE_PREFIX + id) + 1);
		Track.instance.buyStorePackage(id);
	}

	public static SaleItem get(string key) {
		return GameData.getData(TYPE, key) as SaleItem;
	}

	public static string[] getAllKeys() {
		return GameData.getKeys(TYPE);
	}

	/// <summary>
	/// The id of the item sold under that Google Play SKU, or empty.
	/// </summary>
	public static string getFromAndroidSKU(string sku) {
		foreach (string key in getAllKeys()) {
			if (get(key).android_sku == sku) {
				return key;
			}
		}
		return string.Empty;
	}

	public static int playerTotalPurchases(Player player) {
		int total = 0;
		foreach (string key in getAllKeys()) {
			total += player.getCounter(PURCHASE_PREFIX + key);
		}
		return total;
	}
}

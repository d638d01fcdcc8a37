/*
 * Defines a playable ship from JSON and keeps every per-player fact about it in the player's
 * stores. Ownership is an unlock flag, each stat's upgrade level is a counter and each paint slot
 * is a lookup holding a ShipColor key, all keyed by a prefix plus the ship id. Buying and
 * upgrading go through Economy and change player state only when the spend succeeds; they then
 * report to Track and credit metagame jobs. A ship whose three stats all reach their last level
 * grants its fleetBonus, which addFleetBonus sums together with the selected ship's own shipBonus.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class Spaceship : GameData {
	public const string TYPE = "spaceship";
	public const string FILE = "spaceship";

	/// <summary>
	/// Each prefix is joined to the ship id, so one player keeps separate flags, counters and
	/// lookups for every ship.
	/// </summary>
	private const string UNLOCK_PREFIX = "unlock_ship_";
	private const string HULL_PREFIX = "stat_hull_";
	private const string CARGO_PREFIX = "stat_cargo_";
	private const string DAMAGE_PREFIX = "stat_damage_";
	
	private const string COLOR_PRIMARY = "color_primary_";
	private const string COLOR_SECONDARY = "color_secondary_";
	
	public enum StatType {
		Hull,
		Cargo,
		Damage
	}
	
	public string name;
	public string prefab;
	public bool isNew;
	public int crew;
	public int hullBase;
	public int cargoBase;
	public int damageBase;
	
	/// <summary>
	/// Each array holds the credit price of each level, indexed by the current level, and its
	/// length is that stat's maximum level.
	/// </summary>
	public int[] hullUpgrades;
	public int[] cargoUpgrades;
	public int[] damageUpgrades;
	
	public int cost;
	public bool costPremium;
	
	public Dictionary<string, float> fleetBonus;
	public Dictionary<string, float> shipBonus;
	public string fleetBonusDescription;
	public string shipBonusDescription;
	public string fleetBonusName;
	
	public float primaryR;
	public float primaryB;
	public float primaryG;
	
	public float secondaryR;
	public float secondaryB;
	public float secondaryG;
	
	public Color defaultPrimaryColor;
	public Color defaultSecondaryColor;
	
	public Spaceship(string key, JSONObject obj) : base(key, obj) {
		name = Loc.c(JSONUtils.getString(obj, "name", string.Empty));
		prefab = JSONUtils.getString(obj, "prefab", string.Empty);
		isNew = JSONUtils.getBool(obj, "new", false);
		crew = JSONUtils.getInt(obj, "crew", 0);
		hullBase = JSONUtils.getInt(obj, "hullBase", 0);
		cargoBase = JSONUtils.getInt(obj, "cargoBase", 0);
		damageBase = JSONUtils.getInt(obj, "damageBase", 0);
		hullUpgrades = JSONUtils.getIntArray(obj, "hullUpgrades", 0);
		cargoUpgrades = JSONUtils.getIntArray(obj, "cargoUpgrades", 0);
		damageUpgrades = JSONUtils.getIntArray(obj, "damageUpgrades", 0);
		
		fleetBonus = JSONUtils.getFloatDictionary(obj, "fleetBonus");
		shipBonus = JSONUtils.getFloatDictionary(obj, "shipBonus");
		fleetBonusDescription = Loc.c(JSONUtils.getString(obj, "fleetBonusDescription", string.Empty));
		shipBonusDescription = Loc.c(JSONUtils.getString(obj, "shipBonusDescription", string.Empty));
		fleetBonusName = Loc.c(JSONUtils.getString(obj, "fleetBonusName", string.Empty));
		
		primaryR = JSONUtils.getFloat(obj, "primaryR", 0);
		primaryB = JSONUtils.getFloat(obj, "primaryB", 0);
		primaryG = JSONUtils.getFloat(obj, "primaryG", 0);
		
		secondaryR = JSONUtils.getFloat(obj, "secondaryR", 0);
		secondaryB = JSONUtils.getFloat(obj, "secondaryB", 0);
		secondaryG = JSONUtils.getFloat(obj, "secondaryG", 0);
		
		// Channel values are on a 0–255 scale; the Color constructor takes them in R, G, B order
		// even though the fields are read R, B, G.
		defaultPrimaryColor = new Color(primaryR/255f, primaryG/255f, primaryB/255f, 1f);
		defaultSecondaryColor = new Color(secondaryR/255f, secondaryG/255f, secondaryB/255f, 1f);
		
		cost = JSONUtils.getInt(obj, "cost", 0);
		costPremium = JSONUtils.getBool(obj, "costPremium", false);
	}
	
	public override string getType() {
		return TYPE;
	}
	
	public bool playerHasShip(Player player) {
		bool myShip = false;
		// Free ships are always owned; any other ship needs its unlock flag.
		if (cost == 0) {
			myShip = true;
		} else if (player.checkUnlock(UNLOCK_PREFIX+id)) {
			myShip = true;
		}
		return myShip;
	}
	
	public bool playerUnlock(Player player) {
		bool res = false;
		// An owned ship is never charged again, and the method then returns false; costPremium
		// chooses premium currency over credits.
		if (!playerHasShip(player)) {
			if (costPremium) {
				res = Economy.spendPremium(player, cost, "buy_ship",  "buy_ship_" + id);
			} else {
				res = Economy.spendCredits(player, cost, "buy_ship",  "buy_ship_" + id);
			}
		}
		// Tracking and granting happen only after a successful spend.
		if (res) {
			Track.instance.buyShip(id);
			playerGrantShip(player);
		}
		return res;
	}
	
	/// <summary>
	/// Can also be called without any payment; it sets the flag and credits buy_ship jobs directly.
	/// </summary>
	public void playerGrantShip(Player player) {
		player.setUnlock(UNLOCK_PREFIX+id, true);
		Job.playerCreditMetagameJobs(player, MetagameCounterJob.Type.buy_ship);
	}
	
	public static Spaceship getPlayerCurrentShip(Player player) {
		return get(player.getSelectedShip());
	}
	
	/// <summary>
	/// Any unmatched value falls through to the hull prefix, as in baseStat and statLevels.
	/// </summary>
	private string statPrefix(StatType type) {
		switch (type) {
			case StatType.Cargo:
				return CARGO_PREFIX;
			case StatType.Damage:
				return DAMAGE_PREFIX;
			case StatType.Hull:
			default:
				return HULL_PREFIX;
		}
	}
	
	public int baseStat(StatType type) {
		switch (type) {
			case StatType.Cargo:
				return cargoBase;
			case StatType.Damage:
				return damageBase;
			case StatType.Hull:
			default:
				return hullBase;
		}
	}
	
	public int[] statLevels(StatType type) {
		switch (type) {
			case StatType.Cargo:
				return cargoUpgrades;
			case StatType.Damage:
				return damageUpgrades;
			case StatType.Hull:
			default:
				return hullUpgrades;
		}
	}
	
	public int statMaxLevel(StatType type) {
		return statLevels(type).Length;
	}
	
	/// <summary>
	/// Adds the number of bought levels, not their prices: hullBase 5 with 2 hull levels gives 7.
	/// </summary>
	public int playerStatTotal(Player player, StatType stat) {
		return baseStat(stat) + player.getCounter(statPrefix(stat) + id);
	}
	
	public int playerStatLevel(Player player, StatType stat) {
		return player.getCounter(statPrefix(stat) + id);
	}
	
	public bool playerUpgradeStat(Player player, StatType stat) {
		bool res = false;
		int value = playerStatLevel(player, stat);
		int[] upgrades = statLevels(stat);
		// The stored level is the index of the next price. With hullUpgrades {100, 250, 500} and
		// level 1, this spends 250 and stores 2; at level 3 the bounds check blocks any further
		// spend.
		if (value < upgrades.Length && Economy.spendCredits(player, upgrades[value], "upgrade_ship", "upgrade_ship_" + id + "_" + stat.ToString() + "_" + (value+1))) {
			player.setCounter(statPrefix(stat) + id, value+1);
			Track.instance.upgradeShip (id, stat.ToString(), (value+1).ToString ());
			res = true;
			Job.playerCreditMetagameJobs(player, MetagameCounterJob.Type.upgrade_ship);
		}
		return res;
	}
	
	public bool playerHasFleetBonus(Player p) {
		// A stat with an empty upgrade array counts as maxed at level 0.
		return statMaxLevel(StatType.Cargo) == playerStatLevel(p, StatType.Cargo)
			&& statMaxLevel(StatType.Damage) == playerStatLevel(p, StatType.Damage)
			&& statMaxLevel(StatType.Hull) == playerStatLevel(p, StatType.Hull);
	}
	
	public string getPrimaryColor(Player p) {
		return p.checkLookup(COLOR_PRIMARY+id, ShipColor.DEFAULT);
	}
	
	public string getSecondaryColor(Player p) {
		return p.checkLookup(COLOR_SECONDARY+id, ShipColor.DEFAULT);
	}
	
	public Color getDefaultPrimaryColor() {
		return defaultPrimaryColor;
	}
	
	public Color getDefaultSecondaryColor() {
		return defaultSecondaryColor;
	}
	
	public void setPrimaryColor(Player p, ShipColor color) {
		// Paint jobs are credited only when the choice changes, but the lookup is written every
		// time.
		if (getPrimaryColor(p) != color.id) {
			Job.playerCreditMetagameJobs(p, MetagameCounterJob.Type.use_paint);
			Job.playerCreditMetagameJobs(p, MetagameCounterJob.Type.use_paint_primary);
		}
		p.setLookup(COLOR_PRIMARY+id, color.id);
	}
	
	public void setSecondaryColor(Player p, ShipColor color) {
		if (getSecondaryColor(p) != color.id) {
			Job.playerCreditMetagameJobs(p, MetagameCounterJob.Type.use_paint);
			Job.playerCreditMetagameJobs(p, MetagameCounterJob.Type.use_paint_secondary);
		}
		p.setLookup(COLOR_SECONDARY+id, color.id);
	}
	
	public bool playerNewShip(Player p) {
		return isNew && !this.playerHasShip(p);
	}
	
	public static void addFleetBonus(Player p, Dictionary<string, float> stats) {
		var ids = getAllKeys();
		Spaceship data;
		foreach (var spaceId in ids) {
			data = get(spaceId);
			// The selected ship adds its shipBonus whether or not it is fully upgraded, and never
			// its fleetBonus. Every other ship adds its fleetBonus only when all three of its
			// stats are maxed.
			if (data.id == p.getSelectedShip()) {
				DataUtils.addStatsToTotals(data.shipBonus, stats);
			} else if (data.playerHasFleetBonus(p)) {
				DataUtils.addStatsToTotals(data.fleetBonus, stats);
			}
		}
	}
	
	/// <summary>
	/// Stops at the first unowned ship, and returns true when there are no ships at all.
	/// </summary>
	public static bool allPurchased(Player p) {
		string[] ship = Spaceship.getAllKeys();
		bool all = true;
		foreach (var shipId in ship) {
			var sData = Spaceship.get(shipId);
			if (!sData.playerHasShip(p)) {
				all = false;
				break;
			}
		}
		return all;
	}
	
	public static bool allUpgraded(Player player) {
		string[] ship = Spaceship.getAllKeys();
		bool all = true;
		foreach (var shipId in ship) {
			var sData = Spaceship.get(shipId);
			if (!sData.playerHasFleetBonus(player)) {
				all = false;
				break;
			}
		}
		return all;
	}
	
	public static int playerNumOwned(Player p) {
		string[] ship = Spaceship.getAllKeys();
		int owned = 0;
		foreach (var shipId in ship) {
			var sData = Spaceship.get(shipId);
			if (sData.playerHasShip(p)) {
				owned++;
			}
		}
		return owned;
	}
	
	/// <summary>
	/// Returns the first ship in key order that is flagged new and not yet owned, or null when
	/// there is none.
	/// </summary>
	public static string getNewShipAvailable(Player p) {
		string newId = null;
		string[] ship = Spaceship.getAllKeys();
		foreach (var shipId in ship) {
			var sData = Spaceship.get(shipId);
			if (sData.playerNewShip(p)) {
				newId = shipId;
				break;
			}
		}
		return newId;
	}
	
	public static new Spaceship get(string key) {
		return GameData.getData("spaceship", key) as Spaceship;
	}
	
	public static new string[] getAllKeys() {
		return GameData.getKeys("spaceship");
	}
}

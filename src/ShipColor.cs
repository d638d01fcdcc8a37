/*
 * Defines a purchasable paint color from 0–255 RGB values in JSON. Ownership is tracked through
 * player unlock flags: one flag per color, plus a single flag that unlocks all colors. Purchases
 * spend premium currency through Economy and credit buy_paint metagame jobs.
 */
using UnityEngine;
using System;

public class ShipColor : GameData {
	public const string TYPE = "ShipColor";
	public const string FILE = "ShipColor";
	public const string DEFAULT = "default";
	private const string UNLOCK = "color_unlock_";
	private const string UNLOCK_ALL = "color_unlock_all";

	public float r;
	public float g;
	public float b;
	
	public Color color;
	public int cost;
    
	public ShipColor(string id, JSONObject obj) : base(id, obj) {
		r = JSONUtils.getFloat(obj, "r", 0);
		g = JSONUtils.getFloat(obj, "g", 0);
		b = JSONUtils.getFloat(obj, "b", 0);

		// Inputs are on a 0–255 scale, so r 255 gives a channel of 1.0 and r 128 about 0.5; alpha
		// is always opaque.
		color = new Color(r/255f, g/255f, b/255f, 1f);
		cost = JSONUtils.getInt(obj, "cost", 0);
	}
	
	public Color toColor() {
		return color;
	}
	
    public bool playerHasPurchased(Player P) {
		return cost == 0 || P.checkUnlock(UNLOCK+id) || playerHasUnlockAll(P);
	}
	
	public void playerPurchase(Player p) {
		// An owned color is never charged again, and the unlock flag is set only when the spend
		// succeeds.
		if (!playerHasPurchased(p) && Economy.spendPremium(p, cost, "colour", id)) {
			p.setUnlock(UNLOCK+id, true);
			Job.playerCreditMetagameJobs(p, MetagameCounterJob.Type.buy_paint);
		}
	}
	
	public static int playerNumOwned(Player p) {
		int owned = 0;
		string[] colors = getAllKeys();
		foreach (var colorId in colors) {
			var c = get(colorId);
			// The DEFAULT key is never counted, whatever its ownership state.
			if (colorId != DEFAULT && c.playerHasPurchased(p)) {
				owned++;
			}
		}
		return owned;
	}
	
	public static bool playerHasUnlockAll(Player p) {
		return p.checkUnlock(UNLOCK_ALL);
	}
	
	public static void playerUnlockAll(Player p) {
		p.setUnlock(UNLOCK_ALL, true);
	}
		
	public static new ShipColor get(string key) {
		return GameData.getData("ShipColor", key) as ShipColor;
	}
	
	public static new string[] getAllKeys() {
		return GameData.getKeys("ShipColor");
	}
}

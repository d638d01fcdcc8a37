/*
 * Multiplier data entries, plus the lookup of the one a player holds for score or credits: the
 * player's key for that type is resolved through game data, with a neutral fallback.
 */
using UnityEngine;
using System;

/// <summary>
/// A score or credit multiplier the player holds by id; none held counts as 1.
/// </summary>
public class Multiplier : GameData {
	public const string TYPE = "multiplier";
	public const string FILE = "multiplier";

	public enum Type {
		Score,
		Credits
	}

	public Type type;
	public float amount;

	public Multiplier(string id, JSONObject obj) : base(id, obj) {
		type = (Type)Enum.Parse(typeof(Type), JSONUtils.getString(obj, "type", "Score"));
		amount = JSONUtils.getFloat(obj, "amount", 1f);
	}

	public static Multiplier playerGetMultiplier(Player player, Type type) {
		string key = type == Type.Score ? player.getScoreMultiplier() : player.getCreditMultiplier();
		Multiplier m = key.Length > 0 ? GameData.getData(TYPE, key) as Multiplier : null;
		// An empty key, or one that finds no Multiplier, gets an entry built from an empty object,
		// so amount is 1 and type is Score.
		return m ?? new Multiplier(string.Empty, new JSONObject(JSONObject.Type.OBJECT));
	}
}

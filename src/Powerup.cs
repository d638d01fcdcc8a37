using UnityEngine;
using System;

/// <summary>
/// A timed pickup effect. Its length grows with the player's level in it, stored as a counter.
/// </summary>
public class Powerup : GameData {
	public const string TYPE = "powerup";
	public const string FILE = "powerup";

	private const string LEVEL_PREFIX = "powerup_level_";

	public enum Type {
		ExtraDamage,
		ShieldRecharge,
		Score
	}

	public Type type;
	public float amount;
	public string requiredCrew;
	public float duration;
	public float levelDuration;
	public int maxLevel;

	public Powerup(string id, JSONObject obj) : base(id, obj) {
		type = (Type)Enum.Parse(typeof(Type), JSONUtils.getString(obj, "type", "Score"));
		amount = JSONUtils.getFloat(obj, "amount", 0f);
		requiredCrew = JSONUtils.getString(obj, "requiredCrew", string.Empty);
		duration = JSONUtils.getFloat(obj, "duration", 0f);
		levelDuration = JSONUtils.getFloat(obj, "levelDuration", 0f);
		maxLevel = JSONUtils.getInt(obj, "maxLevel", 0);
	}

	public float getPlayerDuration(Player player) {
		return duration + levelDuration * player.getCounter(LEVEL_PREFIX + id);
	}

	/// <summary>
	/// A powerup that needs a crew member shows up only while that crew member flies.
	/// </summary>
	public bool canUse() {
		return requiredCrew.Length == 0 || Array.IndexOf(GameState.activeCrew, requiredCrew) >= 0;
	}

	public static Powerup get(string key) {
		return GameData.getData(TYPE, key) as Powerup;
	}

	/// <summary>
	/// The first powerup of that type, in data order; empty when none has it.
	/// </summary>
	public static string getIdForBonus(Type bonus) {
		foreach (string key in GameData.getKeys(TYPE)) {
			if (get(key).type == bonus) {
				return key;
			}
		}
		return string.Empty;
	}

	public static bool allMaxLevel(Player player) {
		foreach (string key in GameData.getKeys(TYPE)) {
			if (player.getCounter(LEVEL_PREFIX + key) < get(key).maxLevel) {
				return false;
			}
		}
		return true;
	}
}

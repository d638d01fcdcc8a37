using UnityEngine;

/// <summary>
/// A crew member the player seats in the ship's crew slots; levels are player counters.
/// </summary>
public class CrewMember : GameData {
	public const string TYPE = "crew";
	public const string FILE = "crew";

	private const string LEVEL_PREFIX = "crew_level_";

	public int maxLevel;

	public CrewMember(string id, JSONObject obj) : base(id, obj) {
		maxLevel = JSONUtils.getInt(obj, "maxLevel", 0);
	}

	public static bool allMaxLevel(Player player) {
		foreach (string key in GameData.getKeys(TYPE)) {
			if (player.getCounter(LEVEL_PREFIX + key) < ((CrewMember)GameData.getData(TYPE, key)).maxLevel) {
				return false;
			}
		}
		return true;
	}
}

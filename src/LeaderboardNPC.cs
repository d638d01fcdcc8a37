using UnityEngine;

/// <summary>
/// A profile for an NPC's leaderboard entry: its scores are the player's best scaled by a random
/// factor in [min, max], never below the floor.
/// </summary>
public class LeaderboardNPC : GameData {
	public const string TYPE = "leaderboardNPC";
	public const string FILE = "leaderboardNPC";

	public int minScore;
	public float scoreMin;
	public float scoreMax;
	public int minDistance;
	public float distanceMin;
	public float distanceMax;

	public LeaderboardNPC(string id, JSONObject obj) : base(id, obj) {
		minScore = JSONUtils.getInt(obj, "minScore", 0);
		scoreMin = JSONUtils.getFloat(obj, "scoreMin", 1f);
		scoreMax = JSONUtils.getFloat(obj, "scoreMax", 1f);
		minDistance = JSONUtils.getInt(obj, "minDistance", 0);
		distanceMin = JSONUtils.getFloat(obj, "distanceMin", 1f);
		distanceMax = JSONUtils.getFloat(obj, "distanceMax", 1f);
	}

	public int newScoreForPlayer(Player p) {
		return Mathf.Max(minScore, Mathf.RoundToInt(p.getHighScore() * Random.Range(scoreMin, scoreMax)));
	}

	public int newDistanceForPlayer(Player p) {
		return Mathf.Max(minDistance, Mathf.RoundToInt(p.getFarthestDistance() * Random.Range(distanceMin, distanceMax)));
	}

	public static LeaderboardNPC get(string key) {
		return GameData.getData(TYPE, key) as LeaderboardNPC;
	}

	public static string[] getAllKeys() {
		return GameData.getKeys(TYPE);
	}
}

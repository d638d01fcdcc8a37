/*
 * Holds one NPC's leaderboard numbers and converts them to and from a JSON object; the id is
 * passed in separately and is never written into the JSON.
 */
using UnityEngine;

/// <summary>
/// The saved leaderboard scores of one social NPC.
/// </summary>
public class NPCScoreData {
	public string id;
	public int score;
	public int distance;
	public int previousScore;

	/// <summary>
	/// A new NPC starts with every score at 0.
	/// </summary>
	public NPCScoreData(string id) {
		this.id = id;
	}

	public NPCScoreData(string id, JSONObject obj) {
		this.id = id;
		// Any missing field loads as 0.
		score = JSONUtils.getInt(obj, "score", 0);
		distance = JSONUtils.getInt(obj, "distance", 0);
		previousScore = JSONUtils.getInt(obj, "previousScore", 0);
	}

	public JSONObject toJSON() {
		JSONObject obj = new JSONObject(JSONObject.Type.OBJECT);
		obj.AddField("score", score);
		obj.AddField("distance", distance);
		obj.AddField("previousScore", previousScore);
		return obj;
	}
}

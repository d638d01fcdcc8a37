/*
 * Holds a story entry read from JSON, made of a dialog string and a list of character strings,
 * stored in GameData under the "missionStory" type.
 */
using UnityEngine;

public class MissionStory : GameData {
	public const string TYPE = "missionStory";
	public const string FILE = "missionStory";

	public string[] characters;
	public string dialog;
	
	public MissionStory(string id, JSONObject obj) : base(id, obj) {
		dialog = JSONUtils.getString(obj, "dialog", string.Empty);
		characters = JSONUtils.getStringArray(obj, "characters", string.Empty);
	}
	
	public static new MissionStory get(string key) {
		return GameData.getData("missionStory", key) as MissionStory;
	}
	
	public static new string[] getAllKeys() {
		return GameData.getKeys("missionStory");
	}
}

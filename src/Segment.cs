/*
 * Describes a level segment read from JSON: the scene it loads, an optional sector range and a
 * resetPath flag. Segments are stored in GameData under the "segment" type.
 */
using UnityEngine;

public class Segment : GameData {
	public const string TYPE = "segment";
	public const string FILE = "segment";

	public string scene;
	public int minimumSector;
	public int maximumSector;
	public bool resetPath;
	
	public Segment(string id, JSONObject obj) : base(id, obj) {
		scene = JSONUtils.getString(obj, "scene", string.Empty);
		minimumSector = JSONUtils.getInt(obj, "minimumSector", 0);
		maximumSector = JSONUtils.getInt(obj, "maximumSector", 0);
		resetPath = JSONUtils.getBool(obj, "resetPath", false);
	}
	
	public bool validForDifficulty(int sectorNum) {
		// A bound of 0 turns off that side of the check, so 0/0 accepts every sector; otherwise
		// both bounds are inclusive.
		return (minimumSector == 0 || sectorNum >= minimumSector)
				&& (maximumSector == 0 || sectorNum <= maximumSector);
	}
	
	public static new Segment get(string key) {
		return GameData.getData("segment", key) as Segment;
	}
	
	public static new string[] getAllKeys() {
		return GameData.getKeys("segment");
	}
}

/*
 * Holds one mission definition read from JSON: a mission type, an ordered set of segment groups,
 * localized text, a sector range and the counter job it credits. Missions are stored and fetched
 * through the shared GameData store under the "mission" type. getRandomKeyForSector filters every
 * stored mission by its range, then picks one of the matches at random.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class Mission : GameData {
	public const string TYPE = "mission";
	public const string FILE = "mission";

	public string type;
	public SegmentGroup[] segmentGroups;
	
	public string name;
	public string description;
	public int minSector;
	public int maxSector;
	public CounterJob.Type jobCredit;
	
	public string[] stories;
	
	/// <summary>
	/// Segment groups keep the order of the JSON array, and each element goes to its own
	/// SegmentGroup constructor.
	/// </summary>
	public Mission(string id, JSONObject obj) : base(id, obj) {
		type = JSONUtils.getString(obj, "type", string.Empty);
		JSONObject segs = obj["segmentGroups"];
		int count = segs.list.Count;
		segmentGroups = new SegmentGroup[count];
		for (int i = 0; i < count; i++) {
			segmentGroups[i] = new SegmentGroup(segs.list[i]);
		}
		
		name = Loc.c(JSONUtils.getString(obj, "name", string.Empty));
		description = Loc.c(JSONUtils.getString(obj, "description", string.Empty));
		minSector = JSONUtils.getInt(obj, "minSector", 0);
		maxSector = JSONUtils.getInt(obj, "maxSector", 0);
		jobCredit = CounterJob.stringToType(JSONUtils.getString(obj, "jobCredit", string.Empty));
		
		stories = JSONUtils.getStringArray(obj, "stories", "none");
	}
	
	public string randomStory() {
		if (stories.Length > 0) {
			return stories[UnityEngine.Random.Range(0, stories.Length)];
		}
		return string.Empty;
	}
	
	public static new Mission get(string key) {
		return GameData.getData("mission", key) as Mission;
	}
	
	public static new string[] getAllKeys() {
		return GameData.getKeys("mission");
	}

	public static string getRandomKeyForSector(int sector)
	{
		string[] keys = getAllKeys();
		Mission mission;
		List<string> missions = new List<string>();
		for (int i = 0; i < keys.Length; i++) {
			mission = get(keys[i]);
			// A bound of 0 means that side is unbounded, and both bounds are inclusive: with
			// minSector 3 and maxSector 0, sector 3 and every later sector match.
			if ((mission.minSector == 0 || mission.minSector <= sector)
				&& (mission.maxSector == 0 || mission.maxSector >= sector)) {
				missions.Add(keys[i]);
			}
		}
		// Random.Range with int arguments excludes the upper bound, so every collected key can be
		// picked.
		return missions[UnityEngine.Random.Range(0, missions.Count)];
	}
}

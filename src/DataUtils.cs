using UnityEngine;
using System.Collections.Generic;

public class DataUtils {

	/// <summary>
	/// A stat that is not in the dictionary counts as 0.
	/// </summary>
	public static float getStat(string name, Dictionary<string, float> stats) {
		float val;
		stats.TryGetValue(name, out val);
		return val;
	}

	public static void addStatsToTotals(Dictionary<string, float> from, Dictionary<string, float> totals) {
		foreach (var stat in from) {
			totals[stat.Key] = getStat(stat.Key, totals) + stat.Value;
		}
	}
}

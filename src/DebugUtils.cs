/*
 * Logs a title then one "name: value" line per stat, all as one message.
 */
using UnityEngine;
using System.Collections.Generic;

public class DebugUtils {

	public static void printStats(string title, Dictionary<string, float> stats) {
		string text = title;
		foreach (var stat in stats) {
			text += "\n" + stat.Key + ": " + stat.Value;
		}
		Debug.Log(text);
	}
}

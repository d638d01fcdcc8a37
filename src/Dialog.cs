using UnityEngine;

/// <summary>
/// Lines spoken by characters, kept in the strings file under "character_key".
/// </summary>
public class Dialog {
	
	// Moments of a mission story that have a line
	public enum MissionDialog {
		capture
	};
	
	public static string d(string character, string key) {
		return Loc.t(character + "_" + key);
	}
}

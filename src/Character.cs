/*
 * Reads one character entry from its data file, localising the name through Loc.c and taking
 * missing fields as empty strings or false; the static helpers look characters up in the GameData
 * store under the character type.
 */
using UnityEngine;

/// <summary>
/// A speaking character; those flagged socialNPC also stand on the leaderboard.
/// </summary>
public class Character : GameData {
	public const string TYPE = "character";
	public const string FILE = "character";

	public string name;
	public string sprite;
	public string portraitTexture;
	public bool socialNPC;

	public Character(string id, JSONObject obj) : base(id, obj) {
		name = Loc.c(JSONUtils.getString(obj, "name", string.Empty));
		sprite = JSONUtils.getString(obj, "sprite", string.Empty);
		portraitTexture = JSONUtils.getString(obj, "portraitTexture", string.Empty);
		socialNPC = JSONUtils.getBool(obj, "socialNPC", false);
	}

	public static Character get(string key) {
		// Null when the key is missing or the stored entry is not a Character.
		return GameData.getData(TYPE, key) as Character;
	}

	public static string[] getAllKeys() {
		return GameData.getKeys(TYPE);
	}
}

using UnityEngine;

/// <summary>
/// Localised text from the strings data file. A key with no text comes back as itself.
/// </summary>
public class Loc {
	public const string FILE = "strings";

	private static JSONObject strings;

	public static string t(string key) {
		if (strings == null) {
			strings = GameData.readFile(FILE);
		}
		return JSONUtils.getString(strings, key, key);
	}

	/// <summary>
	/// Tokens come in pairs, {token, value, ...}; each {token} in the text is replaced by its value.
	/// </summary>
	public static string t(string key, string[] tokens) {
		string text = t(key);
		for (int i = 0; i + 1 < tokens.Length; i += 2) {
			text = text.Replace("{" + tokens[i] + "}", tokens[i + 1]);
		}
		return text;
	}

	/// <summary>
	/// Text from a data file: a string key is localised, plain text passes through.
	/// </summary>
	public static string c(string data) {
		return t(data);
	}
}

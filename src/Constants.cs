using UnityEngine;

/// <summary>
/// Tuning values from the constants data file, one field per key.
/// </summary>
public class Constants {
	public const string FILE = "constants";

	private static JSONObject values;

	private static JSONObject getValues() {
		if (values == null) {
			values = GameData.readFile(FILE);
		}
		return values;
	}

	public static float getFloat(string key) {
		return JSONUtils.getFloat(getValues(), key, 0f);
	}

	public static int getInt(string key) {
		return JSONUtils.getInt(getValues(), key, 0);
	}

	public static string getString(string key) {
		return JSONUtils.getString(getValues(), key, string.Empty);
	}
}

using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// Typed reads of JSONObject fields with defaults, and the collections the save is written from.
/// A field of the wrong kind reads as missing.
/// </summary>
public class JSONUtils {

	public static string getString(JSONObject obj, string key, string defaultValue) {
		JSONObject f = field(obj, key, JSONObject.Type.STRING);
		return f == null ? defaultValue : f.str;
	}

	public static float getFloat(JSONObject obj, string key, float defaultValue) {
		JSONObject f = field(obj, key, JSONObject.Type.NUMBER);
		return f == null ? defaultValue : (float)f.n;
	}

	public static int getInt(JSONObject obj, string key, int defaultValue) {
		JSONObject f = field(obj, key, JSONObject.Type.NUMBER);
		return f == null ? defaultValue : (int)f.n;
	}

	public static bool getBool(JSONObject obj, string key, bool defaultValue) {
		JSONObject f = field(obj, key, JSONObject.Type.BOOL);
		return f == null ? defaultValue : f.b;
	}

	/// <summary>
	/// A missing field gives an array holding just the default, not an empty array.
	/// </summary>
	public static string[] getStringArray(JSONObject obj, string key, string defaultValue) {
		JSONObject f = field(obj, key, JSONObject.Type.ARRAY);
		if (f == null) {
			return new string[] { defaultValue };
		}
		string[] result = new string[f.list.Count];
		for (int i = 0; i < result.Length; i++) {
			result[i] = f.list[i].type == JSONObject.Type.STRING ? f.list[i].str : defaultValue;
		}
		return result;
	}

	public static int[] getIntArray(JSONObject obj, string key, int defaultValue) {
		JSONObject f = field(obj, key, JSONObject.Type.ARRAY);
		if (f == null) {
			return new int[] { defaultValue };
		}
		int[] result = new int[f.list.Count];
		for (int i = 0; i < result.Length; i++) {
			result[i] = f.list[i].type == JSONObject.Type.NUMBER ? (int)f.list[i].n : defaultValue;
		}
		return result;
	}

	// Dictionaries read every field of an object; a missing object gives an empty dictionary.
	public static Dictionary<string, float> getFloatDictionary(JSONObject obj, string key) {
		return getDictionary(obj, key, (f, k) => getFloat(f, k, 0f));
	}

	public static Dictionary<string, int> getIntDictionary(JSONObject obj, string key) {
		return getDictionary(obj, key, (f, k) => getInt(f, k, 0));
	}

	public static Dictionary<string, bool> getBoolDictionary(JSONObject obj, string key) {
		return getDictionary(obj, key, (f, k) => getBool(f, k, false));
	}

	public static Dictionary<string, string> getStringDictionary(JSONObject obj, string key) {
		return getDictionary(obj, key, (f, k) => getString(f, k, string.Empty));
	}

	/// <summary>
	/// Reads what DateTime.ToString() wrote; text that does not parse gives the default.
	/// </summary>
	public static DateTime getDateTime(JSONObject obj, string key, DateTime defaultValue) {
		DateTime result;
		if (!DateTime.TryParse(getString(obj, key, string.Empty), out result)) {
			result = defaultValue;
		}
		return result;
	}

	public static DateTime getDateTime(JSONObject obj, string key) {
		return getDateTime(obj, key, new DateTime(0));
	}

	/// <summary>
	/// Values are bools, ints, floats or strings, as the player's dictionaries hold.
	/// </summary>
	public static JSONObject dictionaryToObject<T>(Dictionary<string, T> dict) {
		JSONObject obj = new JSONObject(JSONObject.Type.OBJECT);
		foreach (var pair in dict) {
			object v = pair.Value;
			if (v is bool) {
				obj.AddField(pair.Key, (bool)v);
			} else if (v is int) {
				obj.AddField(pair.Key, (int)v);
			} else if (v is float) {
				obj.AddField(pair.Key, (float)v);
			} else {
				obj.AddField(pair.Key, (string)v);
			}
		}
		return obj;
	}

	public static JSONObject listToArray(List<string> items) {
		JSONObject obj = new JSONObject(JSONObject.Type.ARRAY);
		foreach (string item in items) {
			JSONObject s = new JSONObject(JSONObject.Type.STRING);
			s.str = item;
			obj.list.Add(s);
		}
		return obj;
	}

	private static Dictionary<string, T> getDictionary<T>(JSONObject obj, string key, Func<JSONObject, string, T> read) {
		Dictionary<string, T> result = new Dictionary<string, T>();
		JSONObject f = field(obj, key, JSONObject.Type.OBJECT);
		for (int i = 0; f != null && i < f.keys.Count; i++) {
			result[f.keys[i]] = read(f, f.keys[i]);
		}
		return result;
	}

	private static JSONObject field(JSONObject obj, string key, JSONObject.Type type) {
		JSONObject f = obj == null ? null : obj[key];
		return (f != null && f.type == type) ? f : null;
	}
}

// Stand-in for the JSONObject asset (a JSON tree for Unity): the members the game calls, with the
// parsing handed to .NET's System.Text.Json.
using System.Collections.Generic;
using System.Globalization;
using System.Text.Json;

public class JSONObject
{
	public enum Type { NULL, STRING, NUMBER, OBJECT, ARRAY, BOOL }

	public Type type = Type.NULL;
	public List<string> keys;
	public List<JSONObject> list;
	public string str;
	public double n;
	public bool b;

	public JSONObject(Type t)
	{
		type = t;
		if (t == Type.OBJECT || t == Type.ARRAY)
		{
			keys = new List<string>();
			list = new List<JSONObject>();
		}
	}

	// Text that is not JSON throws only when strict; otherwise it gives a NULL object.
	public JSONObject(string str, int maxDepth = -2, bool storeExcessLevels = false, bool strict = false)
	{
		try
		{
			// maxDepth and storeExcessLevels are ignored here, so every level is parsed, whereas
			// the asset stops nesting at maxDepth and, with storeExcessLevels set, keeps deeper
			// levels as raw text.
			using (JsonDocument doc = JsonDocument.Parse(str))
			{
				read(doc.RootElement);
			}
		}
		catch (JsonException) when (!strict)
		{
		}
	}

	JSONObject(JsonElement e)
	{
		read(e);
	}

	void read(JsonElement e)
	{
		switch (e.ValueKind)
		{
		case JsonValueKind.Object:
			type = Type.OBJECT;
			keys = new List<string>();
			list = new List<JSONObject>();
			foreach (JsonProperty p in e.EnumerateObject())
			{
				keys.Add(p.Name);
				list.Add(new JSONObject(p.Value));
			}
			break;
		case JsonValueKind.Array:
			type = Type.ARRAY;
			keys = new List<string>();
			list = new List<JSONObject>();
			foreach (JsonElement v in e.EnumerateArray())
			{
				list.Add(new JSONObject(v));
			}
			break;
		case JsonValueKind.String: type = Type.STRING; str = e.GetString(); break;
		case JsonValueKind.Number: type = Type.NUMBER; n = e.GetDouble(); break;
		case JsonValueKind.True: type = Type.BOOL; b = true; break;
		case JsonValueKind.False: type = Type.BOOL; b = false; break;
		}
	}

	public void AddField(string name, string val) { JSONObject o = new JSONObject(Type.STRING); o.str = val; AddField(name, o); }
	public void AddField(string name, bool val) { JSONObject o = new JSONObject(Type.BOOL); o.b = val; AddField(name, o); }
	public void AddField(string name, int val) { JSONObject o = new JSONObject(Type.NUMBER); o.n = val; AddField(name, o); }
	public void AddField(string name, float val) { JSONObject o = new JSONObject(Type.NUMBER); o.n = val; AddField(name, o); }

	// A null object becomes an object when a field is added, as the asset does.
	public void AddField(string name, JSONObject obj)
	{
		if (type == Type.NULL)
		{
			type = Type.OBJECT;
			keys = new List<string>();
			list = new List<JSONObject>();
		}
		keys.Add(name);
		list.Add(obj);
	}

	public bool HasField(string name)
	{
		return keys != null && keys.Contains(name);
	}

	public JSONObject this[string name]
	{
		get
		{
			int i = keys == null ? -1 : keys.IndexOf(name);
			return i < 0 ? null : list[i];
		}
	}

	public override string ToString()
	{
		switch (type)
		{
		case Type.OBJECT:
			List<string> fields = new List<string>();
			for (int i = 0; i < list.Count; i++)
			{
				fields.Add(JsonSerializer.Serialize(keys[i]) + ":" + list[i]);
			}
			return "{" + string.Join(",", fields) + "}";
		case Type.ARRAY: return "[" + string.Join(",", list) + "]";
		case Type.STRING: return JsonSerializer.Serialize(str);
		case Type.NUMBER: return n.ToString(CultureInfo.InvariantCulture);
		case Type.BOOL: return b ? "true" : "false";
		default: return "null";
		}
	}
}

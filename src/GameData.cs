using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Base of every data entry, and the store of all of them: one file per type in Resources/Data,
/// an object keyed by id, read once on the first load.
/// </summary>
public class GameData {
	public const string PATH = "Data/";

	// type -> id -> entry; null until the first load
	private static Dictionary<string, Dictionary<string, GameData>> data;

	public string id;

	public GameData(string id, JSONObject obj) {
		this.id = id;
	}

	public virtual string getType() {
		return string.Empty;
	}

	/// <summary>
	/// Returns null for a missing key.
	/// </summary>
	public static GameData getData(string type, string key) {
		GameData entry;
		data[type].TryGetValue(key, out entry);
		return entry;
	}

	public static string[] getKeys(string type) {
		return new List<string>(data[type].Keys).ToArray();
	}

	public static bool hasData(string type, string key) {
		return getData(type, key) != null;
	}

	/// <summary>
	/// Runs every frame from GameLoader, so everything after the first call returns at once.
	/// </summary>
	public static void load() {
		if (data != null) {
			return;
		}
		data = new Dictionary<string, Dictionary<string, GameData>>();
		add(Job.TYPE, Job.FILE, (id, o) => new Job(id, o));
		add(Mission.TYPE, Mission.FILE, (id, o) => new Mission(id, o));
		add(MissionStory.TYPE, MissionStory.FILE, (id, o) => new MissionStory(id, o));
		add(Sector.TYPE, Sector.FILE, (id, o) => new Sector(id, o));
		add(Segment.TYPE, Segment.FILE, (id, o) => new Segment(id, o));
		add(Spaceship.TYPE, Spaceship.FILE, (id, o) => new Spaceship(id, o));
		add(ShipColor.TYPE, ShipColor.FILE, (id, o) => new ShipColor(id, o));
		add(SpecialReward.TYPE, SpecialReward.FILE, (id, o) => new SpecialReward(id, o));
		add(Powerup.TYPE, Powerup.FILE, (id, o) => new Powerup(id, o));
		add(Multiplier.TYPE, Multiplier.FILE, (id, o) => new Multiplier(id, o));
		add(CrewMember.TYPE, CrewMember.FILE, (id, o) => new CrewMember(id, o));
		add(Character.TYPE, Character.FILE, (id, o) => new Character(id, o));
		add(LeaderboardNPC.TYPE, LeaderboardNPC.FILE, (id, o) => new LeaderboardNPC(id, o));
		add(Backdrop.TYPE, Backdrop.FILE, (id, o) => new Backdrop(id, o));
		add(SaleItem.TYPE, SaleItem.FILE, (id, o) => new SaleItem(id, o));

		Sector.postParse();
		Job.registerTypes();
		Job.loadOrder(readFile(Job.JOB_ORDER_FILE));
	}

	public static JSONObject readFile(string file) {
		TextAsset asset = Resources.Load(PATH + file) as TextAsset;
		return new JSONObject(asset.text, -2, false, false);
	}

	private static void add(string type, string file, System.Func<string, JSONObject, GameData> create) {
		Dictionary<string, GameData> entries = new Dictionary<string, GameData>();
		data[type] = entries;
		JSONObject obj = readFile(file);
		for (int i = 0; i < obj.keys.Count; i++) {
			entries[obj.keys[i]] = create(obj.keys[i], obj.list[i]);
		}
	}
}

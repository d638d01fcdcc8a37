/*
 * Holds one player's persistent state in memory, turns it into a JSON string and rebuilds it from
 * one. Each setter writes its field and raises the dirty flag; a saver checks isDirty, writes,
 * then lowers it with clearDirty, and fromJSON starts clean. checkDay runs on both save and load,
 * and when the calendar day has moved on it clears the per-day distance and counters and updates
 * the run of consecutive days. One shared instance is kept statically, created on demand by
 * getCurrent or replaced with setCurrent. timeWarp pushes stored dates backwards so the next
 * checkDay sees a rollover.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

/*
* Top level class that carries all state pertaining to a player.
* Once instantiated, internal fields can be set with abstracted getter/setter methods
* (avoiding the need for accessing properties directly).
* The whole object can be saved/loaded with toJSON() and fromJSON().
*/

public class Player
{
	/// <summary>
	/// Shared instance that getCurrent returns; null until it is first requested or set.
	/// </summary>
	private static Player currentPlayer;

	// track changes that need to be written to disk
	private bool dirty;

	// misc fields, directly settable
	private DateTime dayStart; //reset daily distance when day rolls over

	private bool musicEnabled = true;
	private bool audioEnabled = true;
	private bool lefty;
	private bool closeCamera;
	private string selectedShip;
	private string currentZone;
	private string scoreMultiplier;
	private string creditMultiplier;
	/// <summary>
	/// Plain balances; setCredits and setPremium store whatever total the caller computed, with no
	/// floor or cap.
	/// </summary>
	private int credits;
	private int premium;

	// complex internal fields, indirected access and not settable by default
	// many fields default to an empty collection that must be filled in on fromJSON()
	// to make it safe to iterate without a null check
	private Dictionary<string, bool> unlocks;
	/// <summary>
	/// counters live for the life of the save, while dailyCounters below is replaced by an empty
	/// dictionary at each day rollover.
	/// </summary>
	private Dictionary<string, int> counters;
	private Dictionary<string, int> dailyCounters;
	private Dictionary<string, float> stats;
	/// <summary>
	/// Free-form string values by key; checkLookup falls back to a caller-supplied default when a
	/// key is absent.
	/// </summary>
	private Dictionary<string, string> lookup;
	/// <summary>
	/// Ordered crew ids where the list position is the slot; see addCrew for how ids are placed and
	/// swapped.
	/// </summary>
	private List<string> crewSlots;
	/// <summary>
	/// Ordered job ids; addActiveJob does not check for duplicates, so the same id can appear more
	/// than once.
	/// </summary>
	private List<string> activeJobs;
	private Dictionary<string, float> objectiveProgress;
	private Dictionary<string, bool> objectiveComplete;
	/// <summary>
	/// Queue of tutorial missions: index 0 is the next one, and addTutorial pushes to the front.
	/// </summary>
	private List<string> tutorials;

	// high scores
	private int highScore;
	private int farthestDistance;
	/// <summary>
	/// Reset to 0 at each day rollover, whereas totalDistance only ever grows through addDistance.
	/// </summary>
	private float dailyDistance;
	private float totalDistance;
	private int thisWeekHighScore;
	private int lastWeekHighScore;
	private int consecutiveDays; //how many days in a row we've played
	/// <summary>
	/// DateTime(0), zero ticks in year one, marks a player who has never flown; timeWarp checks for
	/// it.
	/// </summary>
	private DateTime lastFlightTime;
	private Dictionary<string, NPCScoreData> npcData;

	//for storing miscelaneous single valued persistant data
	private Dictionary<string, DateTime> timestamps;


	/// <summary>
	/// Starting ship, zone and balances come from Constants. dirty starts true, so a brand-new
	/// player is written on the first persist.
	/// </summary>
	public Player()
	{
		musicEnabled = true;
		audioEnabled = true;
		closeCamera = false;
		lefty = false;
		dayStart = DateTime.Today;
		selectedShip = Constants.getString("startingShip");
		currentZone = Constants.getString("startingBackdrop");
		scoreMultiplier = string.Empty;
		creditMultiplier = string.Empty;
		credits = Constants.getInt("startingCredits");
		premium = Constants.getInt("startingPremium");
		unlocks = new Dictionary<string, bool>();
		counters = new Dictionary<string, int>();
		dailyCounters = new Dictionary<string, int>();
		crewSlots = new List<string>();
		activeJobs = new List<string>();
		stats = new Dictionary<string, float>();
		lookup = new Dictionary<string, string>();
		objectiveProgress = new Dictionary<string, float>();
		objectiveComplete = new Dictionary<string, bool>();
		tutorials = new List<string>();
		string tutorial = Constants.getString("introTutorialMission");
		// The intro mission is queued only when both global flags allow it and the constant is
		// non-empty; otherwise the queue starts empty and nextTutorial returns an empty string.
		if (GlobalState.playIntroTutorial && GlobalState.enableTutorials && tutorial.Length > 0)
		{
			tutorials.Add(tutorial);
		}
		highScore = 0;
		totalDistance = 0;
		dailyDistance = 0;
		farthestDistance = 0;
		thisWeekHighScore = 0;
		lastWeekHighScore = 0;
		consecutiveDays = 0;
		lastFlightTime = new DateTime(0);
		npcData = new Dictionary<string, NPCScoreData>();
		timestamps = new Dictionary<string, DateTime>();
		dirty = true;
	}

	/// <summary>
	/// Creates a default player on first use, not read from disk; User.logIn later swaps in its own
	/// with setCurrent.
	/// </summary>
	public static Player getCurrent()
	{
		if (currentPlayer == null)
		{
			currentPlayer = new Player();
		}
		return currentPlayer;
	}

	public static void setCurrent(Player p)
	{
		currentPlayer = p;
	}

	/// <summary>
	/// checkDay runs before the fields are gathered, so a day rollover is written with this save.
	/// </summary>
	public string toJSON()
	{
		checkDay();
		JSONObject data = new JSONObject(JSONObject.Type.OBJECT);
		data.AddField("dayStart", dayStart.ToString());
		data.AddField("audioEnabled", audioEnabled);
		data.AddField("musicEnabled", musicEnabled);
		data.AddField("closeCamera", closeCamera);
		data.AddField("lefty", lefty);
		data.AddField("selectedShip", selectedShip);
		data.AddField("currentZone", currentZone);
		data.AddField("scoreMultiplier", scoreMultiplier);
		data.AddField("creditMultiplier", creditMultiplier);
		data.AddField("credits", credits);
		data.AddField("premium", premium);
		data.AddField("unlocks", JSONUtils.dictionaryToObject(unlocks));
		data.AddField("counters", JSONUtils.dictionaryToObject(counters));
		data.AddField("dailyCounters", JSONUtils.dictionaryToObject(dailyCounters));
		data.AddField("stats", JSONUtils.dictionaryToObject(stats));
		data.AddField("lookup", JSONUtils.dictionaryToObject(lookup));
		data.AddField("crewSlots", JSONUtils.listToArray(crewSlots));
		data.AddField("activeJobs", JSONUtils.listToArray(activeJobs));
		data.AddField("objectiveProgress", JSONUtils.dictionaryToObject(objectiveProgress));
		data.AddField("objectiveComplete", JSONUtils.dictionaryToObject(objectiveComplete));
		data.AddField("highScore", highScore);
		data.AddField("totalDistance", totalDistance);
		data.AddField("dailyDistance", dailyDistance);
		data.AddField("farthestDistance", farthestDistance);
		data.AddField("thisWeekHighScore", thisWeekHighScore);
		data.AddField("lastWeekHighScore", lastWeekHighScore);
		data.AddField("consecutiveDays", consecutiveDays);
		data.AddField("tutorials", JSONUtils.listToArray(tutorials));
		data.AddField("lastFlightTime", lastFlightTime.ToString());

		// Each NPC entry serializes itself under its key, and fromJSON reads it back through the
		// NPCScoreData constructor.
		JSONObject npcs = new JSONObject(JSONObject.Type.OBJECT);
		foreach (string key in npcData.Keys)
		{
			npcs.AddField(key, npcData[key].toJSON());
		}
		data.AddField("npcData", npcs);

		// Timestamps are written as DateTime.ToString text and parsed back with
		// JSONUtils.getDateTime on load.
		JSONObject timestampData = new JSONObject(JSONObject.Type.OBJECT);
		foreach (string key in timestamps.Keys)
		{
			timestampData.AddField(key, timestamps[key].ToString());
		}
		data.AddField("timestamps", timestampData);

		return data.ToString();
	}

	/// <summary>
	/// checkDay runs on the loaded fields, so a save from an earlier day is rolled over as it loads.
	/// </summary>
	public void fromJSON(string jsonStr)
	{
		JSONObject data = new JSONObject(jsonStr, -2, false, false);
		// A save without dayStart starts today, so that load causes no rollover.
		dayStart = JSONUtils.getDateTime(data, "dayStart", DateTime.Today);
		audioEnabled = JSONUtils.getBool(data, "audioEnabled", true);
		musicEnabled = JSONUtils.getBool(data, "musicEnabled", true);
		closeCamera = JSONUtils.getBool(data, "closeCamera", false);
		lefty = JSONUtils.getBool(data, "lefty", false);
		// selectedShip and currentZone fall back to the constructor's starting values still held
		// in the fields, whereas credits and premium fall back to 0, not the starting constants.
		selectedShip = JSONUtils.getString(data, "selectedShip", selectedShip);
		currentZone = JSONUtils.getString(data, "currentZone", currentZone);
		scoreMultiplier = JSONUtils.getString(data, "scoreMultiplier", string.Empty);
		creditMultiplier = JSONUtils.getString(data, "creditMultiplier", string.Empty);
		credits = JSONUtils.getInt(data, "credits", 0);
		premium = JSONUtils.getInt(data, "premium", 0);
		unlocks = JSONUtils.getBoolDictionary(data, "unlocks");
		counters = JSONUtils.getIntDictionary(data, "counters");
		dailyCounters = JSONUtils.getIntDictionary(data, "dailyCounters");
		stats = JSONUtils.getFloatDictionary(data, "stats");
		lookup = JSONUtils.getStringDictionary(data, "lookup");
		crewSlots = new List<string>(JSONUtils.getStringArray(data, "crewSlots", string.Empty));
		activeJobs = new List<string>(JSONUtils.getStringArray(data, "activeJobs", string.Empty));
		objectiveProgress = JSONUtils.getFloatDictionary(data, "objectiveProgress");
		objectiveComplete = JSONUtils.getBoolDictionary(data, "objectiveComplete");
		highScore = JSONUtils.getInt(data, "highScore", 0);
		totalDistance = JSONUtils.getFloat(data, "totalDistance", 0f);
		dailyDistance = JSONUtils.getFloat(data, "dailyDistance", 0f);
		farthestDistance = JSONUtils.getInt(data, "farthestDistance", 0);
		thisWeekHighScore = JSONUtils.getInt(data, "thisWeekHighScore", 0);
		lastWeekHighScore = JSONUtils.getInt(data, "lastWeekHighScore", 0);
		consecutiveDays = JSONUtils.getInt(data, "consecutiveDays", 0);
		tutorials = new List<string>(JSONUtils.getStringArray(data, "tutorials", string.Empty));
		lastFlightTime = JSONUtils.getDateTime(data, "lastFlightTime", new DateTime(0));
		// npcData and timestamps are rebuilt from scratch and stay empty when the field is missing
		// or is not a JSON object.
		npcData = new Dictionary<string, NPCScoreData>();
		if (data.HasField("npcData") && data["npcData"].type == JSONObject.Type.OBJECT)
		{
			JSONObject npcs = data["npcData"];
			foreach (string key in npcs.keys)
			{
				npcData[key] = new NPCScoreData(key, npcs[key]);
			}
		}
		timestamps = new Dictionary<string, DateTime>();
		if (data.HasField("timestamps") && data["timestamps"].type == JSONObject.Type.OBJECT)
		{
			JSONObject t = data["timestamps"];
			foreach (string key in t.keys)
			{
				timestamps[key] = JSONUtils.getDateTime(t, key);
			}
		}

		// A just-loaded player matches disk, so nothing is written until something changes or the
		// day rolls over.
		dirty = false;
		// For example, a save whose dayStart is yesterday adds one to consecutiveDays here and
		// marks the player dirty again.
		checkDay();
	}

	/// <summary>
	/// Compares the stored day start with today's midnight and does nothing when it is not earlier.
	/// On rollover it updates the streak, moves dayStart to today and clears the daily totals, so a
	/// later call on the same day changes nothing.
	/// </summary>
	public void checkDay()
	{
		DateTime day = DateTime.Today;

		if (dayStart < day)
		{
			// Before yesterday's midnight means at least one whole day was skipped, so the streak
			// restarts. Example: dayStart two days ago gives 0; dayStart yesterday, or yesterday
			// afternoon after timeWarp(0.5), gives the old count plus one.
			if (dayStart < day.AddDays(-1))
			{
				consecutiveDays = 0;
			}
			else
			{
				consecutiveDays += 1;
			}
			dayStart = day;
			dailyDistance = 0;
			// A new empty dictionary, so every getDailyCounter returns 0 again until it is set
			// that day.
			dailyCounters = new Dictionary<string, int>();
			flagDirty();
		}
	}

	/// <summary>
	/// Moves dayStart, lastFlightTime and every timestamp back by days but does not call checkDay.
	/// For example, timeWarp(1) on a dayStart of today leaves it at yesterday, so the next checkDay
	/// adds one to the streak; timeWarp(2) makes it restart at 0.
	/// </summary>
	public void timeWarp(float days)
	{
		//short cut: this will guarantee a retrigger of new day events etc

		dayStart = dayStart.AddDays(-days);
		// A player who has never flown keeps the year-one flight time, which cannot go further back.
		if (lastFlightTime.Ticks > 0)
		{
			lastFlightTime = lastFlightTime.AddDays(-days);
		}

		// Keys are copied first because assigning into the dictionary while enumerating its Keys
		// would throw InvalidOperationException.
		List<string> t = new List<string>(timestamps.Keys);
		foreach(string k in t)
		{
			timestamps[k] = timestamps[k].AddDays(-days);
		}

		dirty = true;
	}

	public bool isDirty()
	{
		return dirty;
	}

	/// <summary>
	/// For changes made without a setter, such as edits through the dictionary getNPCData returns.
	/// </summary>
	public void flagDirty()
	{
		dirty = true;
	}

	/// <summary>
	/// Call only after the state has been written; it does not undo any change.
	/// </summary>
	public void clearDirty()
	{
		dirty = false;
	}

	public bool getAudioEnabled()
	{
		return audioEnabled;
	}

	public void setAudioEnabled(bool val)
	{
		audioEnabled = val;
		dirty = true;
	}

	public bool getMusicEnabled()
	{
		return musicEnabled;
	}

	public void setMusicEnabled(bool val)
	{
		musicEnabled = val;
		dirty = true;
	}

	public bool isLefty()
	{
		return lefty;
	}

	public void setLefty(bool val)
	{
		lefty = val;
		dirty = true;
	}

	public bool getCloseCamera()
	{
		return closeCamera;
	}

	public void setCloseCamera(bool val)
	{
		closeCamera = val;
		dirty = true;
	}

	public void setSelectedShip(string id)
	{
		selectedShip = id;
		dirty = true;
	}


	public string getSelectedShip()
	{
		return selectedShip;
	}

	public void setCurrentZone(string id)
	{
		currentZone = id;
		dirty = true;
	}

	public string getCurrentZone()
	{
		return currentZone;
	}

	/// <summary>
	/// Replaces the balance outright; callers compute the new total themselves.
	/// </summary>
	public void setCredits(int amt)
	{
		credits = amt;
		dirty = true;
	}

	public int getCredits()
	{
		return credits;
	}

	public void setPremium(int amt)
	{
		premium = amt;
		dirty = true;
	}

	public int getPremium()
	{
		return premium;
	}

	public int getHighScore()
	{
		return highScore;
	}

	/// <summary>
	/// Stores the value with no comparison against the old score; the caller decides whether it is
	/// a new best.
	/// </summary>
	public void setHighScore(int amt)
	{
		highScore = amt;
		dirty = true;
	}

	public int getThisWeekHighScore()
	{
		return thisWeekHighScore;
	}

	public int getLastWeekHighScore()
	{
		return lastWeekHighScore;
	}

	public void setThisWeekHighScore(int val)
	{
		// Logs every call, whether or not the value is higher.
		Debug.Log("NEW HIGH SCORE "+val);
		thisWeekHighScore = val;
		dirty = true;
	}

	public void resetWeeklyHighScore()
	{
		// Weekly rollover: with this week at 500 and last week at 200, the result is this week 0
		// and last week 500.
		lastWeekHighScore = thisWeekHighScore;
		thisWeekHighScore = 0;
		dirty = true;
	}

	public void clearWeeklyHighScore()
	{
		lastWeekHighScore = 0;
		thisWeekHighScore = 0;
		dirty = true;
	}

	public int getFarthestDistance()
	{
		return farthestDistance;
	}

	/// <summary>
	/// Stored as given, with no comparison against the previous farthest distance.
	/// </summary>
	public void setFarthestDistance(int amt)
	{
		farthestDistance = amt;
		dirty = true;
	}

	public float getDailyDistance()
	{
		return dailyDistance;
	}

	/// <summary>
	/// Adds the same amount to the daily and lifetime totals; negative amounts are not rejected.
	/// </summary>
	public void addDistance(float amt)
	{
		dailyDistance += amt;
		totalDistance += amt;
		dirty = true;
	}

	public bool checkUnlock(string key)
	{
		// A missing key and a stored false both read as locked.
		return unlocks.ContainsKey(key) && unlocks[key] == true;
	}

	public void setUnlock(string key, bool val)
	{
		unlocks[key] = val;
		dirty = true;
	}

	/// <summary>
	/// If crewId is new it is inserted at slot, shifting later crew down: addCrew("d", 1) on [a, b,
	/// c] gives [a, d, b, c]. If it is already present it swaps places with whoever holds slot:
	/// addCrew("c", 0) on [a, b, c] gives [c, b, a].
	/// </summary>
	public void addCrew(string crewId, int slot)
	{
		int old = -1;
		int i = 0;
		// Scans the whole list, so when an id appears twice the last match wins.
		while (i < crewSlots.Count)
		{
			if (crewSlots[i] == crewId)
			{
				old = i;
			}
			i += 1;
		}

		if (old < 0)
		{
			// slot must be between 0 and Count or List.Insert throws.
			crewSlots.Insert(slot, crewId);
		}
		else
		{
			// In the swap case slot must be an existing index, below Count.
			crewSlots[old] = crewSlots[slot];
			crewSlots[slot] = crewId;
		}

		dirty = true;
	}

	public string[] getCrew(int amt)
	{
		// Clamps to the number of filled slots: asking for 5 with 3 crew returns all 3.
		amt = Mathf.Min(amt, crewSlots.Count);
		return crewSlots.GetRange(0, amt).ToArray();
	}

	public string getScoreMultiplier()
	{
		return scoreMultiplier;
	}

	public void setScoreMultiplier(string multi)
	{
		scoreMultiplier = multi;
		dirty = true;
	}

	public string getCreditMultiplier()
	{
		return creditMultiplier;
	}

	public void setCreditMultiplier(string multi)
	{
		creditMultiplier = multi;
		dirty = true;
	}

	public string checkLookup(string key, string defaultValue)
	{
		string val = defaultValue;
		if (lookup.ContainsKey(key))
		{
			val = lookup[key];
		}
		return val;
	}

	public void setLookup(string key, string value)
	{
		lookup[key] = value;
		dirty = true;
	}

	public int getCounter(string key)
	{
		// Absent keys read as 0, so a counter needs no setup before it is first read.
		int val = 0;
		if (counters.ContainsKey(key))
		{
			val = counters[key];
		}
		return val;
	}

	public void setCounter(string key, int val)
	{
		counters[key] = val;
		dirty = true;
	}

	/// <summary>
	/// Cleared at each day rollover, so a key set today reads 0 again tomorrow.
	/// </summary>
	public int getDailyCounter(string key)
	{
		int val = 0;
		if (dailyCounters.ContainsKey(key))
		{
			val = dailyCounters[key];
		}
		return val;
	}

	public void setDailyCounter(string key, int val)
	{
		dailyCounters[key] = val;
		dirty = true;
	}

	public bool isObjectiveComplete(string key)
	{
		return objectiveComplete.ContainsKey(key) && objectiveComplete[key] == true;
	}

	/// <summary>
	/// Only ever writes true; a false entry can come only from loaded data.
	/// </summary>
	public void completeObjective(string key)
	{
		objectiveComplete[key] = true;
		dirty = true;
	}

	public float getObjectiveProgress(string key)
	{
		float val = 0;
		if (objectiveProgress.ContainsKey(key))
		{
			val = objectiveProgress[key];
		}
		return val;
	}

	public void setObjectiveProgress(string key, float val)
	{
		objectiveProgress[key] = val;
		dirty = true;
	}

	public string[] getActiveJobs()
	{
		// Returns a copy, so changes to the array do not reach the stored list.
		return activeJobs.ToArray();
	}

	/// <summary>
	/// List.Remove drops only the first match; the player is flagged dirty even if nothing was
	/// removed.
	/// </summary>
	public void removeActiveJob(string key)
	{
		activeJobs.Remove(key);
		dirty = true;
	}

	public void addActiveJob(string key)
	{
		activeJobs.Add(key);
		dirty = true;
	}

	public bool hasActiveJob(string key)
	{
		return activeJobs.Exists(delegate(string e) { return e == key; } );
	}

	public void replaceJob(string oldKey, string newKey)
	{
		// oldKey must be present: IndexOf returns -1 otherwise and the indexer throws.
		int oldIndex = activeJobs.IndexOf(oldKey);
		activeJobs[oldIndex] = newKey;
		dirty = true;
	}

	/// <summary>
	/// Reads the front of the queue without removing it; removeTutorial does the removal.
	/// </summary>
	public string nextTutorial()
	{
		string val;
		if (tutorials.Count > 0)
		{
			val = tutorials[0];
		}
		else
		{
			val = string.Empty;
		}
		return val;
	}

	public void removeTutorial(string tutorial)
	{
		// Removes the first matching entry, wherever it sits in the queue.
		tutorials.Remove(tutorial);
		dirty = true;
	}

	public void addTutorial(string tutorial)
	{
		// An empty id is ignored and leaves the dirty flag unchanged; anything else becomes the
		// next tutorial.
		if (tutorial.Length > 0)
		{
			tutorials.Insert(0, tutorial);
			dirty = true;
		}
	}

	/// <summary>
	/// Returns the live dictionary, so edits through it do not raise the dirty flag; call flagDirty
	/// after changing it.
	/// </summary>
	public Dictionary<string, NPCScoreData> getNPCData()
	{
		return npcData;
	}

	public void markLastFlightTime()
	{
		// Uses local time, unlike the zero-tick default that means the player has never flown.
		lastFlightTime = System.DateTime.Now;
		dirty = true;
	}

	public DateTime getLastFlightTime()
	{
		return lastFlightTime;
	}

	public DateTime getTimeStamp(string key, DateTime defaultTime)
	{
		DateTime val = defaultTime;
		if (timestamps.ContainsKey(key))
		{
			val = timestamps[key];
		}
		return val;
	}

	public void setTimeStamp(string key, DateTime time)
	{
		timestamps[key] = time;
		dirty = true;
	}

	public bool hasTimeStamp(string key)
	{
		return timestamps.ContainsKey(key);
	}

	/// <summary>
	/// Changes only in checkDay, at a day rollover.
	/// </summary>
	public int getConsecutiveDayCount()
	{
		return consecutiveDays;
	}
}

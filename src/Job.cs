/*
 * Defines jobs loaded from JSON and tracks each player's progress on them as objectives keyed by
 * the prefix plus the job id. A player's active jobs are a string array in which an empty string
 * marks an empty slot. Completing or skipping a job awards its stars once, then swaps that slot
 * for the next eligible job from the static order list. Two static tables must be set up before
 * instance logic runs: registerTypes fills the type dictionary used for progress and
 * auto-completion, and loadOrder fills the order that playerGetNext scans.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class Job : GameData
{
	public const string TYPE = "job";
	public const string FILE = "job";
	public const string JOB_ORDER_FILE = "jobOrder";

	public const int MAX_JOBS = 3;

	/// <summary>
	/// Objective key for a job is this prefix plus its id, e.g. id "fly" gives "job_fly".
	/// </summary>
	const string PREFIX = "job_";
	
	// Counters
	public const string STARS = "job_stars_earned";
	
	// Empty {{{
		public const string EMPTY = "";
		// }}}

	public string type;
	/// <summary>
	/// Target progress; percent methods divide by it and playerSetProgress caps stored progress at
	/// it.
	/// </summary>
	public float amount;
	/// <summary>
	/// When set, earlier stored progress is dropped from flight progress, and the skip cost uses
	/// the flight percent.
	/// </summary>
	public bool singleRun;

	public string icon;
	public string name;
	public string description;
	public string descriptionShort;

	public int rewardStars;
	/// <summary>
	/// Full premium price, discounted by progress in playerSkipCost.
	/// </summary>
	int skipCost;



	public string showMeMenu;

	public float toastInterval;

	/// <summary>
	/// Filled by loadOrder and scanned top to bottom by playerGetNext.
	/// </summary>
	static string[] jobOrder;


	/// <summary>
	/// Missing keys fall back to defaults; name and both descriptions go through Loc.c.
	/// </summary>
	public Job(string id, JSONObject obj) : base(id, obj)
	{
		type = JSONUtils.getString(obj, "type", string.Empty);

		amount = JSONUtils.getFloat(obj, "amount", 0.0f);
		singleRun = JSONUtils.getBool(obj, "singleRun", false);
		
		icon = JSONUtils.getString(obj, "icon", "job_icon");
		name = Loc.c(JSONUtils.getString(obj, "name", string.Empty));
		
		description = Loc.c(JSONUtils.getString(obj, "description", string.Empty));
		descriptionShort = Loc.c(JSONUtils.getString(obj, "descriptionShort", string.Empty));
		
		rewardStars = JSONUtils.getInt(obj, "rewardStars", 0);
		skipCost = JSONUtils.getInt(obj, "skipCost", 0);
		
		showMeMenu = JSONUtils.getString(obj, "showMeMenu", string.Empty);

		toastInterval = JSONUtils.getFloat(obj, "toastInterval", 0.0f);
	}

	public bool playerHasCompleted(Player player)
	{
		return player.isObjectiveComplete(PREFIX + id);
	}

	/// <summary>
	/// Excluding active jobs keeps the same job from filling two slots.
	/// </summary>
	public bool playerEligable(Player player)
	{
		return (!playerHasCompleted(player)) && (!player.hasActiveJob(id));
	}

	public float playerGetProgress(Player player)
	{
		return player.getObjectiveProgress(PREFIX + id);
	}

	public float playerGetProgressPercent(Player player)
	{
		return Mathf.Clamp(playerGetProgress(player) / amount, 0.0f, 1.0f);
	}

	/// <summary>
	/// Adds the live game progress reported by the registered type to stored progress; type must be
	/// registered, or the dictionary lookup throws.
	/// </summary>
	public float playerGetProgressWithFlight(Player player)
	{
		// Based on type and carated cargo and stuff
		float progress = playerGetProgress(player);
		
		if (singleRun)
		{
			progress = 0;
		}
		
		progress +=  types[type].getGameProgress();

		return progress;
	}

	public float playerGetProgressWithFlightPercent(Player player)
	{
		return Mathf.Clamp(playerGetProgressWithFlight(player) / amount, 0.0f, 1.0f);
	}

	public void playerSetProgress(Player player, float newAmount)
	{
		newAmount = Mathf.Min(newAmount, amount);
		player.setObjectiveProgress(PREFIX + id, newAmount);
	}

	/// <summary>
	/// Stores flight progress directly, without the cap that playerSetProgress applies.
	/// </summary>
	public void playerUpdate(Player player)
	{
		float progress = playerGetProgressWithFlight(player);
		player.setObjectiveProgress(PREFIX + id, progress);
	}
	
	/// <summary>
	/// Checks stored progress, not flight progress; an auto-complete type passes regardless, even
	/// if already completed, but complete() awards stars only once.
	/// </summary>
	public bool playerTryComplete(Player player)
	{
		bool success = false;
		float progress = playerGetProgress(player);
		
		bool metReqs = (!playerHasCompleted(player) && progress >= amount);

		if (types[type].canAutoComplete())
		{
			metReqs = true;
		}
		
		if (metReqs)
		{
			complete(player);
			Track.instance.jobComplete(id, "completed");
			success = true;
		}

		if (success)
		{
			replaceWithNewJob(player);
		}
		
		return success;
	}

	public int playerSkipCost(Player player)
	{
		float percentComplete = 0.0f;

		if (singleRun)
		{
			percentComplete = playerGetProgressWithFlightPercent(player);
		}
		else
		{
			percentComplete = playerGetProgressPercent(player);
		}
		// They get a premium store discount for doing work, as if the work done were
		// goods they've stockpiled. You already paid for it in game time
		float percentRemaining = 1.0f - percentComplete;

		// Example: skipCost 10 at 35% done gives 0.65 * 10 = 6.5, rounded up to 7; at 100% the
		// cost is 0.
		return Mathf.CeilToInt(percentRemaining * skipCost);
	}

	public bool playerSkip(Player player)
	{
		bool success = false;

		int skipCost = playerSkipCost(player);

		// A zero cost is refused before spendPremium runs, and a failed spend leaves the job
		// untouched.
		if (skipCost > 0 && Economy.spendPremium(player, skipCost, "skip_job", "skip_job_" + id))
		{
			Track.instance.jobComplete(id, "skipped");
			complete(player);
			success = true;
		}

		if (success)
		{
			replaceWithNewJob(player);
		}

		return success;
	}

	/// <summary>
	/// Passes a metagame event to every non-empty active slot.
	/// </summary>
	public static void playerCreditMetagameJobs(Player p, MetagameCounterJob.Type type)
	{
	    Debug.Log("META: " + type);

		string[] jobs = p.getActiveJobs ();
		foreach (var jobId in jobs)
		{
			if (jobId != string.Empty)
			{
				Job job = get (jobId);
				job.playerCreditMetagame(p, type);
			}
		}
	}

	void playerCreditMetagame(Player p, MetagameCounterJob.Type type)
	{
	    Debug.Log("META_JOB: " + id);

		// Only metagame counter types respond; each matching event adds 1, capped at amount by
		// playerSetProgress.
		if (types[this.type] is MetagameCounterJob)
		{
		    Debug.Log("META_JOB_OF_TYPE");

		    MetagameCounterJob mcj = (MetagameCounterJob)types[this.type];

			if (mcj.shouldCreditJob(type))
			{
			    Debug.Log("META_JOB_CREDITING");
			    
				float progress = playerGetProgress(p);
				playerSetProgress(p, progress + 1.0f);
			}
		}
	}

	/// <summary>
	/// Guarded so repeated completion never adds the reward stars twice.
	/// </summary>
	void complete(Player player)
	{
		if (! playerHasCompleted (player))
		{
			player.completeObjective(PREFIX+id);

			// Award the Stars
			int jobStars = player.getCounter(Job.STARS);
			jobStars += rewardStars;
			player.setCounter(Job.STARS, jobStars);
		}
	}

	void replaceWithNewJob(Player player)
	{
		string newJobId = playerGetNext(player);
		
		// An empty id clears the slot when no eligible job remains.
		if (newJobId == string.Empty)
		{
			player.replaceJob(id, string.Empty);
		}
		else
		{
			player.replaceJob(id, newJobId);
		}
	}

	public static string[] playerActiveJobs(Player player)
	{
		return player.getActiveJobs ();
	}

	/// <summary>
	/// Returns the first id in jobOrder that has data and is eligible, or an empty string if none;
	/// ids without data are skipped.
	/// </summary>
	public static string playerGetNext(Player player)
	{
		string newJobId = string.Empty;

		// Starts at the top, looks for first available job, fills that
		foreach(string jobItr in jobOrder)
		{
			if (GameData.hasData(Job.TYPE, jobItr))
			{
				Job job = Job.get(jobItr);
				
				if (job.playerEligable(player))
				{
					newJobId = jobItr;
					break;
				}
			}
		}

		return newJobId;
	}

	/// <summary>
	/// Each pass fills the first empty slot if one exists, else appends a slot. The loop ends
	/// because a job just made active is no longer eligible. Example: slots ["a", ""] get the empty
	/// one filled, then with two jobs a third is appended.
	/// </summary>
	public static void playerFillJobs(Player player)
	{
		string newJobId = playerGetNext(player);
		
		// Until you have all the jobs filled, or can't find any more
		while (newJobId != string.Empty && playerActiveJobCount(player) < Job.MAX_JOBS)
		{
			bool filledEmpty = false;

			string[] activeJobs = player.getActiveJobs();
			for (int i = 0; i < activeJobs.Length; i++)
			{
				if (activeJobs[i] == string.Empty)
				{
					filledEmpty = true;
					break;
				}
			}
			
			// Despite its name, this flag means an empty slot was found, not that one was filled.
			if (filledEmpty)
			{
				player.replaceJob(string.Empty, newJobId);
			}
			else
			{
				player.addActiveJob(newJobId);
			}

			newJobId = playerGetNext(player);
		}
	}

	/// <summary>
	/// Array length can exceed this count because empty slots stay in the array.
	/// </summary>
	public static int playerActiveJobCount(Player player)
	{
		string[] activeJobs = player.getActiveJobs();
		
		int count = 0;
		foreach(string jobItr in activeJobs)
		{
			if (jobItr != string.Empty)
			{
				count ++;
			}
		}
		
		return count;
	}

	public static bool playerHasJobNumber(Player player, int num)
	{
		string[] activeJobs = player.getActiveJobs();
		// False both for an index past the array end and for an empty slot.
		return (activeJobs.Length > num && activeJobs[num] != string.Empty);
	}

	public static Job playerGetJobNumber(Player player, int num)
	{
		return get(player.getActiveJobs()[num]);
	}

	public static Job get(string key)
	{
		return GameData.getData(TYPE, key) as Job;
	}
	
	public static string[] getAllKeys()
	{
		return GameData.getKeys(TYPE);
	}
	
	// Job Types
	static Dictionary<string, IJob> types;
	/// <summary>
	/// Rebuilds the dictionary from scratch; each type is keyed by its type string, so a later
	/// registration with the same string replaces the earlier one.
	/// </summary>
	public static void registerTypes()
	{
		// Register job types, by type
		types = new Dictionary<string, IJob>();

		registerType(new DistanceJob());
		registerType(new TrivialJob());
		registerType(new ScoreJob());
		registerType(new CreditJob());
		registerType(new SessionJob());
		registerType(new SectorJob());
		registerType(new OwnShipsJob());
		registerType(new OwnPaintJob());

		// One unlock job per tutorial hook, each tied to that hook's counter key.
		registerType(new UnlockJob(Tutorials.getCounterKey(Tutorials.Hook.cargo)));
		registerType(new UnlockJob(Tutorials.getCounterKey(Tutorials.Hook.crew)));
		registerType(new UnlockJob(Tutorials.getCounterKey(Tutorials.Hook.shields)));
		
		// Counts
		foreach(var val in Enum.GetValues(typeof(CounterJob.Type)))
		{
			CounterJob.Type type = (CounterJob.Type)val;

			// Every enum value except none gets a counter job type.
			if (type != CounterJob.Type.none)
			{
				registerType(new CounterJob(type));
			}
		}
		
		// Counts
		foreach(var val in Enum.GetValues(typeof(MetagameCounterJob.Type)))
		{
			MetagameCounterJob.Type type = (MetagameCounterJob.Type)val;
			
			if (type != MetagameCounterJob.Type.none)
			{
				registerType(new MetagameCounterJob(type));
			}
		}
	}

	static void registerType(IJob job)
	{
		types[job.getTypeString()] = job;
	}
	
	public static void loadOrder(JSONObject data)
	{
		// Reads the ordered id list stored under the "jobOrder" key.
		jobOrder = JSONUtils.getStringArray(data, JOB_ORDER_FILE, string.Empty);
	}


	public static IJob getType(string type)
	{
		return types[type];
	}
}

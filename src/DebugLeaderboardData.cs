/*
 * Serves fake leaderboard data built from NPCs and logs scores instead of submitting them. load
 * fills the user list once, and it fills it again only after reset clears the loaded flag.
 * loadHistoricalData builds last week's score snapshot from the current player's last-week high
 * score plus NPC scores and passes it to the leaderboard manager.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class DebugLeaderboardData: ILeaderboardData {
	private bool loaded = false;
	private List<SocialUser> userData;

	private static int distanceCounter = 1;

	public void load(){
		if(!loaded){
			userData = new List<SocialUser>();
			userData.AddRange(NPCManager.getNPCS());
			loaded = true;
		}
	}

	/// <summary>
	/// Only clears the flag; the next load rebuilds userData from NPCManager.
	/// </summary>
	public void reset(){
		loaded = false;
	}

	public string getAvailabilityMessage(){
		return("Something is wrong!");
	}

	public bool isLoaded(){
		return(loaded);
	}

	public bool isAvailable(){
		return(true);
	}

	/// <summary>
	/// Returns a copy, so callers can sort or edit it without changing userData.
	/// </summary>
	public List<SocialUser> getLeaderboardData(){
		return(new List<SocialUser>(userData));
	}

	public void logScore(int score){
		Debug.Log("Pretending to log Leaderboard Score: " + score);
	}
	
	public void logDistance(int distance){
		Debug.Log("Pretending to log Leaderboard Distance: " + distance);
	}

	public void loadHistoricalData(){
		List<SocialUser> users = NPCManager.getNPCS();
		DateTime thisWeekStart = LeaderboardManager.getWeekStart();
		// With a week length of 7, for example, the window runs from seven days before this week's
		// start up to that start.
		DateTime lastWeekStart = thisWeekStart.AddDays(-LeaderboardManager.getWeekLength());
		LeaderboardSnapshot ls = new LeaderboardSnapshot(LeaderboardManager.Type.ScoreWeekly, lastWeekStart, thisWeekStart);
		ls.addScore("current_user_id", Player.getCurrent().getLastWeekHighScore(), false);
		NPCManager.addNPCScoresToSnapshot(ls);
		GlobalState.leaderboardManager.recordHistoricalData(LeaderboardManager.Type.ScoreWeekly, ls);
	}
}

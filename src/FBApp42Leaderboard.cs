/*
 * Builds a friends leaderboard from the NPCs plus Facebook friends, whose best scores and
 * distances are read back from App42 score boards and filtered by time window. load fills the list
 * once, until reset clears the flag, and getLeaderboardData hands out copies of it. logScore and
 * logDistance post the player's results only while logged in to Facebook. loadHistoricalData
 * records last week's best scores as a snapshot.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

//facebook friends with their scores kept on App42, along with the NPCs
public class FBApp42Leaderboard: ILeaderboardData {
	private const string SCORE_BOARD = "score";
	private const string DISTANCE_BOARD = "distance";

	private bool loaded = false;
	private List<SocialUser> userData;

	public void load(){
		// Later calls do nothing until reset, so a reset followed by load rebuilds the whole list,
		// NPCs included.
		if(!loaded){
			userData = new List<SocialUser>();
			userData.AddRange(NPCManager.getNPCS());
			DateTime weekStart = LeaderboardManager.getWeekStart();
			foreach(SocialUser user in getFriends()){
				// All-time entries use the widest window, MinValue to MaxValue; the weekly ones
				// below start at the current week's start.
				user.setScore(LeaderboardManager.Type.Score, getBest(SCORE_BOARD, user.id, DateTime.MinValue, DateTime.MaxValue));
				user.setScore(LeaderboardManager.Type.ScoreWeekly, getBest(SCORE_BOARD, user.id, weekStart, DateTime.MaxValue));
				user.setScore(LeaderboardManager.Type.Distance, getBest(DISTANCE_BOARD, user.id, DateTime.MinValue, DateTime.MaxValue));
				user.setScore(LeaderboardManager.Type.DistanceWeekly, getBest(DISTANCE_BOARD, user.id, weekStart, DateTime.MaxValue));
				userData.Add(user);
			}
			loaded = true;
		}
	}

	public void reset(){
		loaded = false;
	}

	public string getAvailabilityMessage(){
		return("Log in to Facebook to see your friends!");
	}

	public bool isLoaded(){
		return(loaded);
	}

	//friends' scores need the facebook login
	public bool isAvailable(){
		return(GlobalState.fb.isLoggedIn());
	}

	public List<SocialUser> getLeaderboardData(){
		// A copy, so callers can sort or trim it without changing userData.
		return(new List<SocialUser>(userData));
	}

	public void logScore(int score){
		if(isAvailable()){
			App42ScoreBoard.saveScore(SCORE_BOARD, Facebook.getUserId(), score);
		}
	}

	public void logDistance(int distance){
		if(isAvailable()){
			App42ScoreBoard.saveScore(DISTANCE_BOARD, Facebook.getUserId(), distance);
		}
	}

	//last week's best scores of the player and the friends, with the NPCs
	public void loadHistoricalData(){
		DateTime thisWeekStart = LeaderboardManager.getWeekStart();
		// For example, a week length of 7 puts last week at seven days before this week's start,
		// ending where this week begins.
		DateTime lastWeekStart = thisWeekStart.AddDays(-LeaderboardManager.getWeekLength());
		LeaderboardSnapshot ls = new LeaderboardSnapshot(LeaderboardManager.Type.ScoreWeekly, lastWeekStart, thisWeekStart);
		// The player goes in under a fixed id, flagged false, and each friend is flagged true.
		ls.addScore("current_user_id", getBest(SCORE_BOARD, Facebook.getUserId(), lastWeekStart, thisWeekStart), false);
		foreach(SocialUser user in getFriends()){
			ls.addScore(user.id, getBest(SCORE_BOARD, user.id, lastWeekStart, thisWeekStart), true);
		}
		NPCManager.addNPCScoresToSnapshot(ls);
		GlobalState.leaderboardManager.recordHistoricalData(LeaderboardManager.Type.ScoreWeekly, ls);
	}

	//a social user for each facebook friend, made once
	private List<SocialUser> getFriends(){
		List<SocialUser> friends = new List<SocialUser>();
		foreach(FacebookFriend f in Facebook.getFriends()){
			// A friend already in SocialUser's registry is reused rather than registered a second
			// time.
			if(!SocialUser.exists(f.id)){
				SocialUser user = new SocialUser();
				user.id = f.id;
				user.firstName = f.name;
				user.friend = true;
				SocialUser.add(user);
			}
			friends.Add(SocialUser.get(f.id));
		}
		return(friends);
	}

	//the user's best score sent to the board from start up to end, 0 if none
	private int getBest(string board, string user, DateTime start, DateTime end){
		int best = 0;
		foreach(App42Score s in App42ScoreBoard.getScores(board)){
			// Start is inclusive and end exclusive, so a score at a week boundary counts only in
			// the later week. A value replaces the best only when it is strictly higher.
			if(s.user == user && s.time >= start && s.time < end && s.value > best){
				best = (int)s.value;
			}
		}
		return(best);
	}
}

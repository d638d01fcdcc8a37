using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// One leaderboard entry (a friend, an NPC or the player), with a score per leaderboard column.
/// </summary>
public class SocialUser {
	public const string CURRENT_ID = "current_user_id";

	private static Dictionary<string, SocialUser> users = new Dictionary<string, SocialUser>();
	private static SocialUser current;

	public string id;
	public string firstName;
	public string picture;
	public bool friend;

	private Dictionary<LeaderboardManager.Type, int> scores = new Dictionary<LeaderboardManager.Type, int>();

	// The all-time columns, read where one value is wanted.
	public int highScore { get { return getScore(LeaderboardManager.Type.Score); } }
	public int distance { get { return getScore(LeaderboardManager.Type.Distance); } }

	public int getScore(LeaderboardManager.Type type) {
		int score;
		scores.TryGetValue(type, out score);
		return score;
	}

	public void setScore(LeaderboardManager.Type type, int score) {
		scores[type] = score;
	}

	public static bool exists(string id) {
		return users.ContainsKey(id);
	}

	public static SocialUser get(string id) {
		return users[id];
	}

	public static void add(SocialUser user) {
		users[user.id] = user;
	}

	public static SocialUser getCurrent() {
		return current;
	}

	/// <summary>
	/// The player's own entry, from the scores the player has saved.
	/// </summary>
	public static void buildCurrent() {
		Player p = Player.getCurrent();
		current = new SocialUser();
		current.id = CURRENT_ID;
		current.setScore(LeaderboardManager.Type.Score, p.getHighScore());
		current.setScore(LeaderboardManager.Type.ScoreWeekly, p.getThisWeekHighScore());
		current.setScore(LeaderboardManager.Type.Distance, p.getFarthestDistance());
		current.setScore(LeaderboardManager.Type.DistanceWeekly, p.getFarthestDistance());
		add(current);
	}

	/// <summary>
	/// A new week: every weekly column starts again from 0.
	/// </summary>
	public static void resetWeeklyScores() {
		foreach (SocialUser user in users.Values) {
			user.setScore(LeaderboardManager.Type.ScoreWeekly, 0);
			user.setScore(LeaderboardManager.Type.DistanceWeekly, 0);
		}
	}
}

// Stand-in for the App42 leaderboard service: keeps every score it is sent, per game (leaderboard)
// name, with the user and the time, and returns them.
using System;
using System.Collections.Generic;

public static class App42ScoreBoard {
	private static Dictionary<string, List<App42Score>> games = new Dictionary<string, List<App42Score>>();

	public static void saveScore(string game, string user, double value) {
		saveScore(game, user, value, DateTime.Now);
	}

	//a score sent at another time (a test's own call)
	public static void saveScore(string game, string user, double value, DateTime time) {
		App42Score s = new App42Score();
		s.user = user;
		s.value = value;
		s.time = time;
		getScores(game).Add(s);
	}

	public static List<App42Score> getScores(string game) {
		if (!games.ContainsKey(game)) {
			games[game] = new List<App42Score>();
		}
		return games[game];
	}
}

public class App42Score {
	public string user;
	public double value;
	public DateTime time;
}

/*
 * Contract for a leaderboard source that loads SocialUser entries, reports availability and logs
 * scores and distances.
 */
using System.Collections.Generic;
public interface ILeaderboardData{
	void load();
	void reset();
	void loadHistoricalData();
	bool isAvailable();
	bool isLoaded();
	List<SocialUser> getLeaderboardData ();
	void logScore (int score);
	void logDistance(int distance);
	string getAvailabilityMessage();
}

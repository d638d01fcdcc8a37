using System.Collections.Generic;
public interface ILeaderboardData{
	void load();
	void reset();
	void loadHistoricalData();
	bool isAvailable();
	bool isLoaded();
	List<SocialUser> getLeaderboardData ();
	void logScore (int score);
	/// <summary>
	/// Distance is passed through the parameter named score.
	/// </summary>
	void logDistance(int score);
	string getAvailabilityMessage();
}

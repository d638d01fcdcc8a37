/// <summary>
/// Contract for an extra leaderboard target receiving score and distance amounts.
/// </summary>
public interface ISecondaryLeaderboard {
	void logScore (int amount);
	void logDistance (int amount);
}

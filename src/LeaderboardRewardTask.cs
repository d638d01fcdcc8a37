using UnityEngine;

public class LeaderboardRewardTask : IMenuTask {
  //wait until time rewards are enabled
  public bool isReady() {
    // This task stays ready, and reloads history on each resume, until the reward stamp passes the
    // week start.
    return GlobalState.leaderboardManager != null
        && !GlobalState.leaderboardManager.timeRewardsComplete();
  }

  public void execute() {
    //go through the progression until we load the rewards for the previous
    //week!
    GlobalState.leaderboardManager.loadHistoricalData();
  }

}

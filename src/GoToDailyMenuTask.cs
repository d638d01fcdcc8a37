/*
 * Menu task that opens the daily reward menu when a reward is waiting, the intro is done, that
 * menu is not already loaded, and its daily counter is still zero or below.
 */
using UnityEngine;

public class GoToDailyMenuTask : IMenuTask {
  //player counter
  private const string GO_TO_DAILY_REWARD = "go_to_daily_reward";
  public GoToDailyMenuTask() {
  }

  public bool isReady() {
    Player p = Player.getCurrent();
    DailyRewarder.updateRewards(); //otherwise we will never be ready!
    return (Menu.loadedMenuName != "DailyRewardMenu"
           && DailyRewarder.rewardAvailable() && Tutorials.isIntroComplete(p)
           && p.getDailyCounter(GO_TO_DAILY_REWARD) <= 0);
  }

  public void execute() {
    // Setting the counter before loading keeps isReady false on later checks.
    Player.getCurrent().setDailyCounter(GO_TO_DAILY_REWARD, 1);
    Track.instance.visitMenu("DailyRewardMenu");
    Application.LoadLevelAdditive("DailyRewardMenu");
  }

}

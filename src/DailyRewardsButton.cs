using UnityEngine;

//updates the daily rewards, and enables the indicator if appropriate
public class DailyRewardsButton : MonoBehaviour {
  public GameObject cta;

  private void Update() {
    // Runs the daily rollover every frame. After the first call of the day, the rollover branch is
    // skipped.
    DailyRewarder.updateRewards();
    cta.SetActive(DailyRewarder.rewardAvailable());
  }
}

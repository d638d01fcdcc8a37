/*
 * Each frame, shows the claimed or unclaimed object for reward slot rewardNum, based on
 * DailyRewarder.hasReward.
 */
using UnityEngine;

public class DailyRewardDisplay : MonoBehaviour {

  public GameObject claimed;
  public GameObject unclaimed;
  public int rewardNum;

  private void Start() {
  }

  private void Update() {
    bool hasReward = DailyRewarder.hasReward(rewardNum);
    claimed.SetActive(hasReward);
    unclaimed.SetActive(!hasReward);
  }

}

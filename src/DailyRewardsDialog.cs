/*
 * Shows the next daily reward and whether it is claimed: Start refreshes the reward state once and
 * fills in the amount and icon, while Update switches the claimed and unclaimed views every frame.
 */
using UnityEngine;

//displays the pending reward!  Also allows claim
public class DailyRewardsDialog : MonoBehaviour {
  public GameObject unclaimed;
  public GameObject claimed;

  //which to toggle off and on based on reward type
  public GameObject premiumIcon;
  public GameObject crystalIcon;
  public UILabel amount;

  private void Start() {
    DailyRewarder.updateRewards();
    SpecialReward sr = DailyRewarder.getNextReward();
    // A premium reward shows its premium amount with the premium icon; any other reward shows its
    // credit amount with the crystal icon.
    if (sr.reward.hasReward(Reward.Type.premium)) {
      amount.text = sr.reward.getAmount(Reward.Type.premium).ToString();
      premiumIcon.SetActive(true);
      crystalIcon.SetActive(false);
    } else {
      amount.text = sr.reward.getAmount(Reward.Type.credits).ToString();
      premiumIcon.SetActive(false);
      crystalIcon.SetActive(true);
    }
  }

  private void Update() {
    bool claim = !DailyRewarder.rewardAvailable();
    claimed.SetActive(claim);
    unclaimed.SetActive(!claim);
  }

}

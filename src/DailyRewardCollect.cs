/*
 * On click, claims an available daily reward, then tries an ad if an ad manager exists.
 */
using UnityEngine;

public class DailyRewardCollect : MonoBehaviour {

  private void OnClick() {
    if (DailyRewarder.rewardAvailable()) {
      DailyRewarder.claimReward();
      if (AdManager.instance != null) {
        AdManager.instance.tryShowAd();
      }
    }
  }

}

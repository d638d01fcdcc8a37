/*
 * On click, asks the ad manager instance to show an ad.
 */
using UnityEngine;

public class ShowAdButton : MonoBehaviour {

  private void OnClick() {
    AdManager.instance.showAd();
  }

}

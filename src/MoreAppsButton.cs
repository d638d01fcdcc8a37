/*
 * On click, opens the ad manager's more-apps view when one exists.
 */
using UnityEngine;

public class MoreAppsButton : MonoBehaviour {

  private void OnClick() {
    if (AdManager.instance != null) {
      AdManager.instance.moreApps();
    }
  }

}

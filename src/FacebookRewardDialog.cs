/*
 * Shows the Facebook login reward dialog once, after the player has flown at least
 * REQUIRED_FLIGHTS times and only while the login reward is still unclaimed; tryShow reports
 * whether it appeared.
 */
using UnityEngine;

public class FacebookRewardDialog : GenericDialog {

  //don't show this unless flight count is higher!
  private const string FB_DIALOG_SEEN = "facebook_dialog_seen";
  private const int REQUIRED_FLIGHTS = 2;

  public static bool tryShow() {
    bool result = false;
    if (canDisplay()) {
      Player p = Player.getCurrent();
      // Marked seen before showing, so later tryShow calls return false without showing it again.
      p.setUnlock(FB_DIALOG_SEEN, true);
      FacebookRewardDialog dialog = Instantiate(
                                    PrefabDefines.instance.facebookDialog) as FacebookRewardDialog;
      GenericDialog.show(dialog);
      result = true;
    }
    return result;
  }

  private static bool canDisplay() {
    Player p = Player.getCurrent();
    return p.getCounter("flight_count") >= REQUIRED_FLIGHTS
        && !p.checkUnlock(FB_DIALOG_SEEN)
        && FacebookLoginRewarder.needsReward(p);
  }


}

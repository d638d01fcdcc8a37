using UnityEngine;

//awards a prize for logging in to facebook
public class FacebookLoginRewarder : MonoBehaviour {
  //player unlock
  private const string FACEBOOK_LOGIN_REWARD = "facebook_login_reward";
  public GenericDialog awardDialog;

  public string reward = "facebook";

  private void Update() {
    check();
  }

  private void check() {
    Player p = Player.getCurrent();
    if (canReward(p)) {
      Debug.Log("Granting FB Login Reward");
      // Because the unlock is set before paying out, canReward is false on the next Update, so the
      // per-frame check pays only once.
      p.setUnlock(FACEBOOK_LOGIN_REWARD, true); //grant reward FIRST
      SpecialReward sr = SpecialReward.get(reward);
      sr.reward.doRewards(p, "facebook_login", reward);
      GenericDialog.show(Instantiate(awardDialog) as GenericDialog);
      User.getCurrent().persist(); //make sure to save the result!
    }
  }

  public static bool canReward(Player p) {
    // The null check covers the case where the Facebook wrapper has not been created yet.
    return !p.checkUnlock(FACEBOOK_LOGIN_REWARD) && GlobalState.fb != null
        && GlobalState.fb.isLoggedIn();
  }

  /// <summary>
  /// Unlike canReward, this ignores login state, so it can decide whether to advertise the bonus.
  /// </summary>
  public static bool needsReward(Player p) {
    return !p.checkUnlock(FACEBOOK_LOGIN_REWARD);
  }



}

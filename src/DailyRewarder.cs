using System;
using UnityEngine;

/// <summary>
/// Seven-slot login reward cycle kept in two player counters. A reward is pending while the claimed
/// counter is below the next counter.
/// </summary>
public class DailyRewarder {

  //player counters
  const string DAILY_REWARD_CLAIMED = "daily_reward_claimed";
  const string DAILY_REWARD_NEXT = "daily_reward_next";

  //how many rewards are there
  const int COUNT = 7;

  public static string[] reward
    = new string[]{"daily1", "daily2", "daily3", "daily4", "daily5", "daily6",
      "daily7"};

  public static bool rewardAvailable() {
    Player p = Player.getCurrent();
    return (p.getCounter(DAILY_REWARD_CLAIMED) < p.getCounter(DAILY_REWARD_NEXT));
  }

  public static bool hasReward(int rewardNum) {
    Player p = Player.getCurrent();
    int claimedRewards = getNormalizedClaimedRewards();
    bool result = false;
    // Slot index wraps to zero every seven claims. At zero, the slot shows as claimed only when
    // nothing is pending. Otherwise slots below the index show as claimed, so claimed 9 gives
    // index 2, and slots 0 and 1 show as claimed.
    if (claimedRewards == 0) {
      result = !rewardAvailable();
    } else {
      result = rewardNum < claimedRewards;
    }
    return result;
  }

  //call this every time we need rewards
  public static void updateRewards() {
    Player p = Player.getCurrent();
    p.checkDay(); //in case the date was messed with
    // The rollover runs at most once per calendar day: the stamp is set to now at the end, and now
    // is never before today.
    if ((p.getTimeStamp(DAILY_REWARD_NEXT, new DateTime(0L))
        < DateTime.Today)) {
      //its been a while, time to reset the rewards, BEFORE we do that, claim any
      //pending rewards from the last time through
      int claimed = p.getCounter(DAILY_REWARD_CLAIMED);
      int nextRewardIndex = p.getCounter(DAILY_REWARD_NEXT);
      int consecutive = p.getConsecutiveDayCount();
      //should have been granted this
      if (claimed < nextRewardIndex) {
        doReward();
      }

      // A streak of n days sets claimed to n and next to n+1, leaving exactly one reward pending.
      // For example, a streak of 3 gives claimed 3 and next 4. A broken streak restarts at 0 and
      // 1.
      if (consecutive == 0) {
        p.setCounter(DAILY_REWARD_NEXT, 1);
        p.setCounter(DAILY_REWARD_CLAIMED, 0);
      } else {
        p.setCounter(DAILY_REWARD_NEXT, consecutive + 1);
        p.setCounter(DAILY_REWARD_CLAIMED, consecutive);
      }
      p.setTimeStamp(DAILY_REWARD_NEXT, DateTime.Now);
      User.getCurrent().persist(); //make sure to save the result!
    }
  }

  public static void claimReward() {
    Player p = Player.getCurrent();
    //can't claim if we have already claimed, though no reason it shouldn't be a
    //valid operation
    if (rewardAvailable()) {
      doReward();
      User.getCurrent().persist(); //make sure to save the result!
    }
  }

  //for display purpoeses, which means it should be clamped
  public static SpecialReward getNextReward() {
    // The modulo keeps the index within the seven entries. Claimed 8 gives reward[1], which is
    // daily2.
    return SpecialReward.get(reward[getNormalizedClaimedRewards()]);
  }

  private static void doReward() {
    Player p = Player.getCurrent();
    SpecialReward sr = getNextReward();
    // getNextReward reads the claimed counter, so the payout must happen before the counter moves.
    sr.reward.doRewards(p, "daily_reward", sr.id);
    //increment only after we reward!
    int nextRewardIndex = p.getCounter(DAILY_REWARD_NEXT);
    // Setting claimed equal to next clears the pending reward.
    p.setCounter(DAILY_REWARD_CLAIMED, nextRewardIndex);
  }

  private static int getClaimedRewards() {
    Player p = Player.getCurrent();
    return p.getCounter(DAILY_REWARD_CLAIMED);
  }

  private static int getNormalizedClaimedRewards() {
    return getClaimedRewards() % COUNT;
  }



}

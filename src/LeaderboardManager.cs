/*
 * Holds leaderboard state: forwards scores and distances to a pluggable data provider and an
 * optional secondary board while keeping the current SocialUser's all-time and weekly bests,
 * stores one historical snapshot per board type, and computes week boundaries. create builds a
 * persistent GameObject and registers the component in GlobalState.leaderboardManager; setData
 * must then supply a provider before load, reset, isReady or the logging calls, since they all use
 * it. Week timing uses player timestamps and a week length read from constants. SocialUserSort
 * orders users by a chosen score type.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class LeaderboardManager : MonoBehaviour {

  //user columns
  public enum Type {
    Score, ScoreWeekly, Distance, DistanceWeekly
  }

  private ILeaderboardData data;
  private ISecondaryLeaderboard secondaryLeaderboard;
  private Dictionary<Type, LeaderboardSnapshot> snapshots;

  public const string LEADERBOARD_REWARD = "leaderboard_reward";
  public const string LEADERBOARD_UPDATE = "leaderboard_update";

  /// <summary>
  /// Ensures both player timestamps exist, so timeRewardsComplete always has a stored value to
  /// compare.
  /// </summary>
  public LeaderboardManager() {
    snapshots = new Dictionary<Type, LeaderboardSnapshot>();
    checkTimeStamps();
  }

  //loads the data right away if it is available
  public void setData(ILeaderboardData dataProvider) {
    data = dataProvider;
    if (data.isAvailable()) { //only if we can
      data.load();
    }
  }

  public void setSecondaryLeaderboard(ISecondaryLeaderboard lb) {
    secondaryLeaderboard = lb;
  }

  public void load() {
    data.load();
  }

  //reset the data based weekly board
  public void reset() {
    SocialUser.resetWeeklyScores();
    data.reset();
  }

  public bool isReady() {
    return data.isLoaded();
  }

  public bool isAvailable() {
    return data.isAvailable();
  }

  public string getAvailabilityMessage() {
    return data.getAvailabilityMessage();
  }

  /// <summary>
  /// Adds the current user to the provider's list before sorting so their own rank shows; the sort
  /// puts the highest score for the given type first.
  /// </summary>
  public List<SocialUser> getSortedScoreList(Type type) {
    SocialUserSort sorter = new SocialUserSort(type);
    List<SocialUser> list = data.getLeaderboardData();
    list.Add(SocialUser.getCurrent()); //so you can see your location!!!
    list.Sort(sorter);
    return list;
  }

  /// <summary>
  /// Only raises the stored all-time and weekly bests, but forwards every score to the provider
  /// and, when set, the secondary board.
  /// </summary>
  public void logScore(int score) {
    SocialUser s = SocialUser.getCurrent();
    if (score > s.getScore(Type.Score)) {
      s.setScore(Type.Score, score);
    }
    if (score > s.getScore(Type.ScoreWeekly)) {
      s.setScore(Type.ScoreWeekly, score);
    }

    data.logScore(score);

    if (secondaryLeaderboard != null) {
      secondaryLeaderboard.logScore(score);
    }

  }

  public void logDistance(int dist) {
    SocialUser s = SocialUser.getCurrent();
    if (dist > s.getScore(Type.Distance)) {
      s.setScore(Type.Distance, dist);
    }
    if (dist > s.getScore(Type.DistanceWeekly)) {
      s.setScore(Type.DistanceWeekly, dist);
    }
    data.logDistance(dist);
    if (secondaryLeaderboard != null) {
      secondaryLeaderboard.logDistance(dist);
    }
  }

  private int sortByScore(SocialUser a, SocialUser b) {
    return a.highScore - b.highScore;
  }

  public void loadHistoricalData() {
    data.loadHistoricalData();
  }

  public void recordHistoricalData(Type type, LeaderboardSnapshot snapshot) {
    snapshots[type] = snapshot;
  }

  /// <summary>
  /// True once the reward timestamp is later than this week's start. Because checkTimeStamps seeds
  /// it with the current time, a player with no stored timestamp normally counts as done for the
  /// current week.
  /// </summary>
  public bool timeRewardsComplete() {
    Player p = Player.getCurrent();
    DateTime completed = p.getTimeStamp(LEADERBOARD_REWARD, new DateTime(0L));
    DateTime weekStart = getWeekStart();
    return completed > weekStart;
  }

  private void checkTimeStamps() {
    Player p = Player.getCurrent();
    if (!p.hasTimeStamp(LEADERBOARD_REWARD)) {
      p.setTimeStamp(LEADERBOARD_REWARD, DateTime.Now);
    }
    if (!p.hasTimeStamp(LEADERBOARD_UPDATE)) {
      p.setTimeStamp(LEADERBOARD_UPDATE, DateTime.Now);
    }
  }

  /// <summary>
  /// Check this before getHistoricalData, which indexes the dictionary directly and throws for a
  /// type with no snapshot.
  /// </summary>
  public bool historicalDataReady(Type type) {
    return snapshots.ContainsKey(type);
  }

  public LeaderboardSnapshot getHistoricalData(Type type) {
    return snapshots[type];
  }

  public void clearHistory(Type type) {
    snapshots.Remove(type);
  }

  public static void create() {
    GameObject g = new GameObject();
    DontDestroyOnLoad(g);
    g.name = "LeaderBoardManager";
    g.AddComponent<LeaderboardManager>();
    GlobalState.leaderboardManager = g.GetComponent<LeaderboardManager>();
  }

  public static DateTime getWeekEnd() {
    return getWeekStart().AddDays(getWeekLength());
  }

  /// <summary>
  /// Floors today to a whole multiple of the week length counted from tick 0. Example: with a 7-day
  /// length and today 10 days past tick 0, slice is 1 and the start is day 7.
  /// </summary>
  public static DateTime getWeekStart() {
    DateTime today = DateTime.Today;
    DateTime day = new DateTime(0L).AddDays(1);
    long ticks = today.Ticks;
    long weekTicks = day.Ticks * getWeekLength();
    long slice = ticks / weekTicks;
    long startTicks = slice * weekTicks;
    return new DateTime(startTicks);
  }

  public static int getWeekLength() {
    return Constants.getInt("leaderboardDays");
  }

}

//sorting functions
class SocialUserSort : IComparer<SocialUser> {
  LeaderboardManager.Type type;

  public SocialUserSort(LeaderboardManager.Type t) {
    type = t;
  }

  /// <summary>
  /// Subtracting x from y gives descending order, highest score first.
  /// </summary>
  public int Compare(SocialUser x, SocialUser y) {
    return y.getScore(type) - x.getScore(type);
  }
}

using System;
using System.Collections.Generic;

//this is a data structure intended for a read only accounting of the
//leaderboards at a particular time
public class LeaderboardSnapshot {

  private DateTime start;
  private DateTime end;

  //social id -> score
  private Dictionary<string, int> scores;
  private LeaderboardManager.Type type;
  private List<string> sortedList;
  private int friends;

  //for posting historical data
  public LeaderboardSnapshot(LeaderboardManager.Type type, DateTime start,
                             DateTime end) {
    this.type = type;
    this.start = start;
    this.end = end;
    scores = new Dictionary<string, int>();
  }

  //if it is a real facebook, twitter, etc friend (not in the app friend, since
  //this is shared)
  public void addScore(string id, int score, bool realFriend) {
    // Real friends are counted once per id, and only with positive scores. Repeat calls overwrite
    // the score without changing the count.
    if (realFriend && !scores.ContainsKey(id) && score > 0) {
      friends++;
    }
    scores[id] = score;
  }

  public int getScore(string id) {
    // Unknown ids score zero.
    int result = 0;
    if (scores.ContainsKey(id)) {
      result = scores[id];
    }
    return result;
  }

  //socialuser ids
  public List<string> getSortedList() {
    // The list is sorted once and cached, so scores added afterwards do not change it.
    if (sortedList == null) {
      sortedList = new List<string>(scores.Keys);
      sortedList.Sort(new SocialSnapshotSort(this)); //sort descending
    }
    return sortedList;
  }

  public int getNumFriends() {
    return friends;
  }

  //which position in the sorted list are we?  Returns 1 based (first place)
  public int getPlayerPlace() {
    List<string> sorted = getSortedList();
    // If the current user is missing, the result is last place, equal to the list size. An empty
    // snapshot gives 0.
    int place = sorted.Count; //assume last
    for (int i = 0; i < sorted.Count; i++) {
      if (sorted[i] == "current_user_id") {
        place = i + 1; //found us!
        break;
      }
    }
    return place;
  }
}

//simple delegate to return a sorted list of scores
class SocialSnapshotSort : IComparer<string> {
  LeaderboardSnapshot snapshot;

  public SocialSnapshotSort(LeaderboardSnapshot snapshot) {
    this.snapshot = snapshot;
  }

  public int Compare(string x, string y) {
    // Descending by score. Tied ids have no fixed order.
    return snapshot.getScore(y) - snapshot.getScore(x);
  }
}

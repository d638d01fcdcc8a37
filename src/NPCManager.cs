using System;
using System.Collections.Generic;
using UnityEngine;

//handles social NPCs in the system (aka,scoreboard entries that are not real
//users)
public static class NPCManager {
  //social user instances, sorted later
  private static List<SocialUser> npcList = new List<SocialUser>();

  public static List<SocialUser> getNPCS() {
    return npcList;
  }

  /// <summary>
  /// Builds one leaderboard user per character flagged socialNPC, each paired with a shuffled
  /// profile. There must be at least as many profiles as social characters, or the index runs past
  /// the array.
  /// </summary>
  public static void createSocialNPCs() {
    Player p = Player.getCurrent();
    Dictionary<string, NPCScoreData> npcData = p.getNPCData();
    string[] characters = Character.getAllKeys();
    string[] leaderboardKeys = LeaderboardNPC.getAllKeys();

    int lbIndex = 0; //where we play in the leaderboard points (shuffle NPCs)

    //shuffle these suckers!!!!!
    List<string> shuffler = new List<string>(leaderboardKeys);
    shuffler.Sort(new Shuffler<string>());
    leaderboardKeys = shuffler.ToArray();

    foreach (string s in characters) {
      Character c = Character.get(s);
      if (c.socialNPC) { //this char is a social npc!

        LeaderboardNPC lb = LeaderboardNPC.get(leaderboardKeys[lbIndex]);

        SocialUser user;
        bool add = false;
        string pic = "Textures/" + c.portraitTexture;
        // Existing users are reused, so a second call adds no duplicates to npcList.
        if (SocialUser.exists(s)) { //our character has been created already
          user = SocialUser.get(s);
        } else { //create a new user for this character
          user = new SocialUser();
          user.id = s;
          user.firstName = c.name;
          user.picture = pic;
          user.friend = false;
          PictureCache.localLoad(pic);
          add = true;
          npcList.Add(user);
          SocialUser.add(user);
        }
        // Saved NPC scores persist across sessions. Only characters without saved data get new
        // scores, derived from the player, and the player is then marked dirty.
        if (!npcData.ContainsKey(s)) {
          //create a score based on our current player, kick it
          int score = lb.newScoreForPlayer(p);
          int dist = lb.newDistanceForPlayer(p);
          NPCScoreData data = new NPCScoreData(s);
          data.distance = dist;
          data.score = score;
          npcData[s] = data;
          p.flagDirty(); //needs to be saved
        }

        NPCScoreData npc = npcData[s];
        // All four columns mirror the saved data, so the weekly and all-time values are equal.
        user.setScore(LeaderboardManager.Type.Score, npc.score);
        user.setScore(LeaderboardManager.Type.ScoreWeekly, npc.score);
        user.setScore(LeaderboardManager.Type.Distance, npc.distance);
        user.setScore(LeaderboardManager.Type.DistanceWeekly, npc.distance);
        lbIndex++;
      }
    }
  }

  /// <summary>
  /// Rerolls every NPC's scores with a fresh shuffle, keeping the old score as previousScore.
  /// Requires createSocialNPCs to have filled npcList and the saved data.
  /// </summary>
  public static void resetSocialNPCs() {
    Player p = Player.getCurrent();
    Dictionary<string, NPCScoreData> npcData = p.getNPCData();
    string[] leaderboardKeys = LeaderboardNPC.getAllKeys();
    int lbIndex = 0; //where we play in the leaderboard points (shuffle NPCs)

    //shuffle these suckers!!!!!
    List<string> shuffler = new List<string>(leaderboardKeys);
    shuffler.Sort(new Shuffler<string>());
    leaderboardKeys = shuffler.ToArray();

    //social npcs are loaded now, so create data for all of them (new)
    foreach (SocialUser user in npcList) {
      LeaderboardNPC lb = LeaderboardNPC.get(leaderboardKeys[lbIndex]);
      int score = lb.newScoreForPlayer(p);
      int dist = lb.newDistanceForPlayer(p);
      // Throws if an NPC has no saved entry.
      NPCScoreData npc = npcData[user.id];
      npc.previousScore = npc.score;
      npc.distance = dist;
      npc.score = score;
      user.setScore(LeaderboardManager.Type.Score, npc.score);
      user.setScore(LeaderboardManager.Type.ScoreWeekly, npc.score);
      user.setScore(LeaderboardManager.Type.Distance, npc.distance);
      user.setScore(LeaderboardManager.Type.DistanceWeekly, npc.distance);
      lbIndex++;
    }
  }

  private static void resetNPCFromPlayer(string socialId, Player p) {
    SocialUser user = SocialUser.get(socialId);
  }

  public static void addNPCScoresToSnapshot(LeaderboardSnapshot snapshot) {
    Dictionary<string, NPCScoreData> npcData
    = Player.getCurrent().getNPCData();
    foreach (SocialUser u in npcList) {
      // Snapshots use the score from before the last reset, and NPCs never count as friends.
      snapshot.addScore(u.id, npcData[u.id].previousScore, false);
    }
  }

  //sort! not thread safe
  private class Shuffler<T> : IComparer<T> {

    public int Compare(T x, T y) {
      // Returns a random value from -99 to 99 per comparison to scramble the order. The resulting
      // order depends on the sort algorithm.
      return UnityEngine.Random.Range(-99, 100);
    }
  }
}

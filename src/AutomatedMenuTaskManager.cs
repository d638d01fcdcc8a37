using System.Collections.Generic;
using UnityEngine;

public class AutomatedMenuTaskManager : MonoBehaviour {

  private static List<IMenuTask> tasks = new List<IMenuTask>();

  /// <summary>
  /// List order is priority, so the daily reward menu is checked before leaderboard rewards.
  /// </summary>
  static AutomatedMenuTaskManager() {
    tasks.Add(new GoToDailyMenuTask());
    tasks.Add(new LeaderboardRewardTask());
  }

  private bool doCheck;

  private void Start() {
    doCheck = true;
  }

  private void Update() {
    if (doCheck) {
      doCheck = false;
      check();
    }
  }

  /// <summary>
  /// Resuming queues another check for the next frame, the same as at start.
  /// </summary>
  private void OnApplicationPause(bool paused) {
    if (!paused) { //on resume
      doCheck = true;
    }
  }

  private void check() {
    //get the first task ready and execute it
    for (int i = 0; i < tasks.Count; i++) {
      if (tasks[i].isReady()) {
        tasks[i].execute();
        break; //only do a single task
      }
    }
  }

}

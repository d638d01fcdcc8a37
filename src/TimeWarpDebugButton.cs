/*
 * On click, time-warps the current player by the configured number of days.
 */
using UnityEngine;

public class TimeWarpDebugButton : MonoBehaviour {

  public float days = 0f;

  private void OnClick() {
    Player.getCurrent().timeWarp(days);
  }

}

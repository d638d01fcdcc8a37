using UnityEngine;

/// <summary>
/// While tutorialSpeed is set the ship flies at tutorialSpeedAmount instead of the game speed.
/// </summary>
public class TutorialModeAction {
	
	public static bool tutorialSpeed = false;
	public static float tutorialSpeedAmount = 8f;
}

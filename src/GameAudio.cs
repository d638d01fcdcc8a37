using UnityEngine;

/// <summary>
/// The in-game music object, and the one way sound effects are played.
/// </summary>
public class GameAudio : MonoBehaviour {
	
	// Playing sound is the engine's part, and the engine stand-in has no audio output to hand the
	// clip to.
	public static void playEffect(AudioClip clip) {
	}
}

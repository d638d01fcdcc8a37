using UnityEngine;

/// <summary>
/// The in-game music object, and the one way sound effects are played.
/// </summary>
public class GameAudio : MonoBehaviour {
	
	// Effects follow the audio setting; a prefab without a sound passes none.
	public static void playEffect(AudioClip clip) {
		if(clip != null && GlobalState.audioEnabled) {
			AudioSource.PlayClipAtPoint(clip, Vector3.zero);
		}
	}
}

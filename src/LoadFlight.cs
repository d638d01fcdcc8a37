/*
 * Load step that resets GameState, turns off the scene's automatic start and loads the main scene
 * additively. It finishes only once both static flags have been set true.
 */
using UnityEngine;

public class LoadFlight : LoadTask {

	public static bool generatorComplete = false;
	public static bool segmentComplete;
	private bool started;

	public LoadFlight(){
		// Clears the static flags so that values from a previous flight cannot finish this load
		// early.
		generatorComplete = false ;
		segmentComplete = false;
	}

    public override void process(){
        if (!started) {
            GameState.reset();
            GameSceneController.autoStart = false;
            Application.LoadLevelAdditiveAsync("Main"); // Desired loads
            started = true;
        }
        if (generatorComplete && segmentComplete) {
            complete = true;
        }

    }
}

using UnityEngine;


// This class is attached to a gameobject in a scene to fire off the actual state scene data load
// This class will transition scenes if provided a scene name.
public class GameLoad : MonoBehaviour {
	private LoadManager load;
	
	/// <summary>
	/// Static, so these survive the reload of this scene; the one-time tasks run only on the first
	/// load.
	/// </summary>
	private static bool initialized = false;
	private static bool straightToFlight = false;
	
	
	// This is the name of the scene to load when all the data is fetched
	// It is static so that it persists across the scene load.
	private static string loadSceneName = "MainMenu";
	
	private void Start() {
		load = new LoadManager();
		
		if (!initialized) {
			load.addTask(new LoadTracking());
			load.addTask(new LoadUser());
			load.addTask(new LoadGameData());
			load.addTask(new LoadFacebook());
			load.addTask(new LoadPlatform());
			load.addTask(new LoadStore());
			load.addTask(new LoadTime());
			
			initialized = true;
		}
		
		// The flight task is added on every load.
		load.addTask(new LoadFlight());//Should always come before a load menu
		
		if (!straightToFlight) {
			load.addTask(new LoadMenu(loadSceneName));
		}
	}
	
	private void Update() {
		load.update();
		if (load.isComplete()) {
			if (straightToFlight) {
				GameState.reset();
				GameSceneController.find().doStart();
			}
			Destroy(gameObject);
			User.getCurrent().persist();
		}
	}
	
	/// <summary>
	/// Clears straightToFlight so an earlier flight request doesn't skip the menu.
	/// </summary>
	public static void loadScene(string sceneName) {
		loadSceneName = sceneName;
		straightToFlight = false;
		Application.LoadLevel("GameLoad");
	}
	
	public static void loadFlight() {
		straightToFlight = true;
		Application.LoadLevel("GameLoad");
	}
}

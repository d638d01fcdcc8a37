using UnityEngine;

// "GameLoad", the first scene, whose GameLoad runs the game's load tasks (with the ad manager and the
// prefab definitions beside it), and "ResultsScreen", which the game loads when a run ends and which
// returns to "GameLoad" after a moment.
public static class LoadScenes
{
	public static void register()
	{
		Engine.registerScene("GameLoad", delegate {
			GameObject load = new GameObject("GameLoad");
			load.AddComponent<GameLoad>();
			load.AddComponent<GameLoader>();
			AdManager ads = new GameObject("AdManager").AddComponent<AdManager>();
			ads.cover = Prefabs.adCover();
			FlightScenes.prefabDefines();
		});
		Engine.registerScene("ResultsScreen", delegate {
			new GameObject("Results").AddComponent<WaitAndSwitch>();
		});
	}
}

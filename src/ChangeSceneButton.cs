using UnityEngine;

public class ChangeSceneButton : MonoBehaviour {
	
	public string scene;
	
	void OnClick()
	{
		changeScene(scene);
	}
	
	/// <summary>
	/// Loaded additively, so the flight scene stays underneath; the new menu replaces the old one.
	/// </summary>
	public static void changeScene( string name )
	{
		Track.instance.visitMenu(name);
		Application.LoadLevelAdditive(name);
	}
}

using UnityEngine;

public class StartButton : MonoBehaviour {
	
	public GameObject menuToDestroy;	
	public int layout;
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	/// <summary>
	/// Flight is started and game state reset before the layout is applied, then the menu is
	/// removed.
	/// </summary>
	void OnClick()
	{
		MenuCamera.startFlight();
		GameState.reset();
		
		GameSceneController.find().useLayout(layout);
		
		GameSceneController.find().doStart();
		if(menuToDestroy != null)
		{			
			Destroy(menuToDestroy);
		}
		
	}
}

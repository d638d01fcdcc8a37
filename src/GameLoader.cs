using UnityEngine;

public class GameLoader : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// Called every frame, so GameData.load runs repeatedly while this component is active.
		GameData.load();
	}
	
}

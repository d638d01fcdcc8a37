using UnityEngine;

public class WaitAndSwitch : MonoBehaviour {

	private float timePassed = 0f;
	public float waitTime = 2f;
	public string sceneName = "GameLoad";
	// Use this for initialization
	void Start () {
		timePassed = 0f;
	}
	
	// Update is called once per frame
	void Update () {
		timePassed+=Time.deltaTime;
		// Loads the scene every frame after the wait until the switch takes effect.
		if(timePassed>waitTime)
		{
			Application.LoadLevel(sceneName);
		}
	}
}

using UnityEngine;

/// <summary>
/// Load step that waits until three real-time seconds have passed since it was constructed,
/// unaffected by timeScale.
/// </summary>
public class LoadTime : LoadTask {


	float timeStart;

	public LoadTime(){
		timeStart = Time.realtimeSinceStartup;
	}
	
	public override void process(){
		complete = Time.realtimeSinceStartup > timeStart + 3;
	}

}

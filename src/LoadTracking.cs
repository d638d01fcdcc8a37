using UnityEngine;

/// <summary>
/// Load step that creates a persistent analytics client object, publishes it as GlobalState.track
/// and finishes on its first call.
/// </summary>
public class LoadTracking : LoadTask {
	public LoadTracking () {}
	public override void process () {
        GameObject obj = new GameObject();
        Object.DontDestroyOnLoad(obj);
        obj.name = "Track Client";
        obj.AddComponent<FlurryClient>();
        GlobalState.track = obj.GetComponent<FlurryClient>();
        complete = true;
    }
}

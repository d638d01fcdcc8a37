using UnityEngine;

/// <summary>
/// Sends Trigger to its object and children once the ship is within triggerDistance of the distance
/// it was placed at on the master path.
/// </summary>
public class AutoTrigger : MonoBehaviour {
	
	public float triggerDistance = 30f;
	
	private MasterPath path;
	private float distance;
	private bool triggered = false;
	
	void Restart() {
		triggered = false;
	}
	
	public void setPath(MasterPath masterPath, float dist, int lane) {
		path = masterPath;
		distance = dist;
	}
	
	// Update is called once per frame
	void Update() {
		if(!triggered && path != null && path.getDistance() + triggerDistance >= distance) {
			triggered = true;
			BroadcastMessage("Trigger", SendMessageOptions.DontRequireReceiver);
		}
	}
}

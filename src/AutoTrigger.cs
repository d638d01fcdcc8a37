using UnityEngine;

/// <summary>
/// Sends Trigger to its object and children once the ship is within triggerDistance of the distance
/// it was placed at on the master path, by the obstacle generator or in a segment scene.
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
		// One placed in a segment scene rather than spawned is at the distance of its place on the
		// master path, taken once its segment has joined the path.
		if(path == null) {
			path = GameSceneController.find().segmentController.getTravelingPath();
			distance = path.path.ConvertNormalizedParameterToDistance(path.path.GetClosestPointParam(transform.position, 5, 0f, 1f, 0.01f));
		}
		if(!triggered && path.getDistance() + triggerDistance >= distance) {
			triggered = true;
			BroadcastMessage("Trigger", SendMessageOptions.DontRequireReceiver);
		}
	}
}

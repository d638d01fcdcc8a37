/*
 * Steers an object, in its parent's local space, toward lane positions taken from the obstacle
 * generator's waypoints. startFollowing aims at the default lane and finds the waypoint matching
 * the given distance. updateDistance then retargets to the next waypoint's lane each time the
 * distance passes the current one. Update moves and turns the object toward the current target at
 * rates that scale with game speed.
 */
using UnityEngine;

public class WaypointFollower : MonoBehaviour {
	
	public float maneuverability = 0.4f;
	public float turnSpeed = 0.4f;
	public float lookAhead = 5f;
	
	private bool following = false;
	
	private Vector3 target;
	private float nextWaypointDist;
	private int currentWaypoint;
	private ObstacleGenerator generator;
	private LaneLayout lanes;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		if(following){
			// For example, maneuverability 0.4 at game speed 20 moves up to 8 units per second.
			float dist = maneuverability * GameState.speed * Time.deltaTime;
			
			transform.localPosition = Vector3.MoveTowards(transform.localPosition, target, dist);		
						
			float rotSpeed = turnSpeed * Time.deltaTime;
			Vector3 look = target - transform.localPosition + (Vector3.forward * lookAhead);
			
			// Quartering the sideways part of the look vector keeps the yaw shallow during lane
			// changes.
			look.x = look.x * 0.25f;
			
			Vector3 up = Vector3.up;
			// Tilting the up vector by the sideways offset banks the object toward its target.
			up.x = 1f * (target.x - transform.localPosition.x);
			
			Quaternion rot = Quaternion.LookRotation(look, up);
			
			transform.localRotation = Quaternion.RotateTowards(transform.localRotation, rot, rotSpeed);		
		}
	}
	
	public void startFollowing(float dist){
		following = true;
		
		GameSceneController controller = GameSceneController.find();
		generator = controller.segmentController.getTravelingPath().generator;
		lanes = controller.getCurrentLayout();
		
		target = lanes.LanePosition(lanes.defaultLane, 0f);
		
		int wps = generator.getWaypointCount();
		// Keeps the highest-index waypoint whose distance is below dist. nextWaypointDist holds
		// its distance, so the next updateDistance past that point advances.
		for( int i = 0; i < wps; i++){
			PathNode node = generator.getWaypoint(i);
			
			if(node.distance < dist){
				currentWaypoint = i;
				nextWaypointDist = node.distance;
			}
		}
	}
	
	public void updateDistance(float dist){
		// Advances at most one waypoint per call, even if dist has passed several.
		if(dist > nextWaypointDist){
			currentWaypoint++;
			PathNode node = generator.getWaypoint(currentWaypoint);
					
			nextWaypointDist = node.distance;
			target = lanes.LanePosition(node.lane, 0f);
		}
	}	
	
	public void overrrideWaypoint(Vector3 newPos){
		target = newPos;
	}
}

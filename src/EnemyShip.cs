/*
 * Runs an enemy ship in three phases. In the intro it rides its own PathFollower, with speed
 * matched to GameState.speed. Once that path reaches completion 1, startEscape re-places the ship
 * lead units ahead of the player on the player's spline. Update then keeps it there each frame and
 * feeds the same distance to the WaypointFollower child, which weaves between lanes. finishEscape
 * moves the ship onto a given exit path at 1.5 times its speed and makes it immune. The static
 * activeEnemy is set when escape starts.
 */
using UnityEngine;

public class EnemyShip : MonoBehaviour {
	
	private float startDistance;
	private float distance3StarsActual;
	public float distance3Stars = 0.3f;
	private float distance2StarsActual;
	public float distance2Stars = 0.4f;
	private float distance1StarsActual;
	public float distance1Stars = 0.7f;
	private bool inIntro = true;
	private bool inOutro = false;
	
	public float lead = 20f;
	
	public PathFollower pathFollower;
	public WaypointFollower waypointFollower;
	public Destructable destructable;
	
	private PathFollower player;
  public static EnemyShip activeEnemy; 

	// Use this for initialization
	void Start () {
		GameSceneController controller = GameSceneController.find();
		Sector sector = Sector.get(controller.sectorController.getGeneratingSector());
		
		// Thresholds are fractions of the generating sector's length; for example 0.3 of a
		// 1000-unit sector gives 300.
		distance1StarsActual = distance1Stars * sector.length; 
		distance2StarsActual = distance2Stars * sector.length;
		distance3StarsActual = distance3Stars * sector.length;
	}
	
	// Update is called once per frame
	void Update () {
		// Unity's overloaded null check is true once the child has been destroyed, so losing the
		// waypoint follower removes the whole ship.
		if(waypointFollower == null){
			Destroy(gameObject);	
		}else{
		
			// The exit path keeps the raised speed finishEscape gave it.
			if(!inOutro){
				pathFollower.speed = GameState.speed;
			}
			
			if(inIntro && pathFollower.getCompletionAmount() >= 1f){
				startEscape();
			}
			
			if(!inIntro && !inOutro){
				// player is only assigned in startEscape, so this branch depends on inIntro having
				// been cleared there first.
				float playerDistance = player.getDistance() + lead;
				Spline path = player.path;
			  
				float param = path.ConvertDistanceToNormalizedParameter(playerDistance);
				transform.position = path.GetPositionOnSpline(param);
				transform.rotation = path.GetOrientationOnSpline(param);
				
				waypointFollower.updateDistance(playerDistance);
			}
		}
  }
	
	private void startEscape(){
		inIntro = false;
		
		GameSceneController controller = GameSceneController.find();
		
		transform.parent = controller.segmentController.getTravelingPath().generator.defaultConf.transform;
		
		// The child's world pose is saved before the parent is moved and restored afterwards, so
		// the visible ship does not jump when the parent is re-placed.
		Vector3 pos = waypointFollower.transform.position;
		Quaternion rot = waypointFollower.transform.rotation;
		
		// Disabling the follower stops it from overwriting the transform that Update now sets from
		// the player's spline.
		pathFollower.moving = false;
		pathFollower.enabled = false;
		
		player = controller.player.GetComponent<PathFollower>();
		float playerDistance = player.getDistance() + lead;
		startDistance = player.getDistance();
		Spline path = player.path;
	  
		float param = path.ConvertDistanceToNormalizedParameter(playerDistance);
		transform.position = path.GetPositionOnSpline(param);
		transform.rotation = path.GetOrientationOnSpline(param);
		
		waypointFollower.transform.position = pos;
		waypointFollower.transform.rotation = rot;
			
		// The waypoint search starts from the point lead units ahead of the player, the same
		// distance later passed to updateDistance.
		waypointFollower.startFollowing(playerDistance);
    activeEnemy = this;
	}
		
	public void finishEscape(Spline path){
		inOutro = true;
		destructable.enabled = false;
		destructable.immune = true;
		transform.parent = path.transform;
		
		Vector3 pos = waypointFollower.transform.position;
		Quaternion rot = waypointFollower.transform.rotation;
		
		pathFollower.enabled = true;
		pathFollower.setPath(path);
		pathFollower.moving = true;
		// Because Update skips the speed sync during the outro, this 1.5x boost lasts for the
		// whole exit path.
		pathFollower.speed *= 1.5f;
		
		transform.position = path.GetPositionOnSpline(0f);
		transform.rotation = path.GetOrientationOnSpline(0f);	
		
		waypointFollower.transform.position = pos;
		waypointFollower.transform.rotation = rot;
		
		// Targeting the local origin brings the child back to the centre of its parent as it
		// leaves.
		waypointFollower.overrrideWaypoint(Vector3.zero);
	}
}

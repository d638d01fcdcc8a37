/*
 * ActivatePathing adds a stopped PathFollower to the parent and snaps it onto path. Trigger then
 * starts it moving, and OnExplode disables it. ActivatePathing must run first, since both of the
 * other methods use the follower it creates.
 */
using UnityEngine;

public class PathedObstacle : MonoBehaviour, ITriggerable {
	
	public float speed;
	public Spline path;
	
	private PathFollower follower;

	// Use this for initialization
	void Start () {	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	public void ActivatePathing(){
		GameObject parent =  this.transform.parent.gameObject;
		parent.AddComponent("PathFollower");
		follower = parent.GetComponent("PathFollower") as PathFollower;
		
		follower.speed = speed;
		follower.moving = false;
		   
		follower.snapToPath(path);
		
		// A negative speed makes the follower travel toward the path's start, so the model is
		// turned 180 degrees about y.
		if(speed < 0){
			transform.Rotate(new Vector3(0, 180f, 0), Space.Self);
		}
	}
	
	public void Trigger(){
		follower.Trigger();
	}
	
	public void OnExplode(){
		follower.enabled = false;
	}
}

/*
 * Moves an object along a Spline by distance. Each frame it takes speed from the accelerator if
 * one is set, adds speed times frame time to the distance and converts that to a normalized
 * parameter clamped to 0..1. It then places the object at that point. At the end it sends
 * PathComplete and returns the object to the pool unless noCleanup is set. Other components read
 * getDistance and getCompletionAmount to track progress.
 */
using UnityEngine;

public class PathFollower : MonoBehaviour, ITriggerable {
	
	public float speed = 6f;
	public Spline path;
	public bool moving = true;
	
	private float distanceCovered = 0f;
	private float completionAmount = 0f;
	
	public bool noCleanup = false;
	public bool notifyPath = false;
	public MasterPath masterPath;
	
	public Accelerator accelerator;
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		if(moving && path != null){
			if(accelerator != null){
				speed = accelerator.getSpeed();	
			}
			
			// Only the parameter is clamped; distanceCovered keeps growing past the path's end.
			distanceCovered += Time.deltaTime * speed;
			
			float t = path.ConvertDistanceToNormalizedParameter(distanceCovered);
			t = Mathf.Clamp(t, 0f, 1f);
			
			completionAmount = t;

			transform.position = path.GetPositionOnSpline(completionAmount);
			transform.rotation = path.GetOrientationOnSpline(completionAmount);
			
			if(notifyPath && masterPath != null) {
				// The master path receives the raw distance, not the normalized parameter.
				masterPath.setCompletion(distanceCovered);
			}
			
			if(completionAmount >= 1f){
				SendMessage("PathComplete", SendMessageOptions.DontRequireReceiver);	
				
				if(!noCleanup){
					ObjectPool.Destroy(gameObject);
				}
			}
		}
	}
	
	private bool isComplete(){
		if(path != null){
			// With a negative speed, the path counts as complete at the start, parameter 0 or
			// less, instead of at the end.
			return (speed >= 0f) ? (path.ConvertDistanceToNormalizedParameter(distanceCovered) >= 1f) : (path.ConvertDistanceToNormalizedParameter(distanceCovered) <= 0f);
		}
		
		return false;
	}
	
	public void setPath(Spline newPath){
		distanceCovered = 0f;
		completionAmount = 0f;
		path = newPath;
	}
	
	public void snapToPath(Spline newPath) {
		path = newPath;
		// Converting the closest parameter back to distance lets the next Update continue from
		// that spot instead of from the path's start.
		completionAmount = path.GetClosestPointParam(transform.position, 5, 0f, 1f, 0.01f);	
		distanceCovered = path.ConvertNormalizedParameterToDistance(completionAmount);
	}
	
	public void Trigger(){
		moving = true;
	}
	
	public bool isMoving(){
		return moving && !isComplete();
	}
	
	public float getCompletionAmount(){
		return completionAmount;
	}
	
	public float getDistance(){
		return distanceCovered;
	}
	
	public float rewind(float amt){
		// Subtracts amt and returns the new distance, moving the follower back along the path.
		return (distanceCovered -= amt);
	}
}

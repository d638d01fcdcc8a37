/*
 * Makes a meteor that rushes at the player. On the first Update after spawn or Restart, it is
 * pushed distanceOut ahead along its local z with a random vertical offset. After Trigger, it
 * flies back along -z fast enough to cover distanceOut in timeToImpact, then stops once it has
 * gone overshoot farther.
 */
using UnityEngine;

public class Meteor : MonoBehaviour, ITriggerable {
	
	public float distanceOut = 20f;
	public float timeToImpact = 1.5f;
	public float overshoot = 2f;
	public float verticalRandom = 2f;
	
	private bool triggered = false;
	private bool complete = false;
	private float speed;	
	private float distanceTraveled = 0f;
	private bool initialized = false;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		if(!initialized){
			initialized = true;
			transform.Translate(0f, Random.Range(-verticalRandom, verticalRandom), distanceOut, Space.Self);
			// For example, 20 units over 1.5 seconds gives about 13.3 units per second.
			speed = distanceOut / timeToImpact;
			distanceTraveled = 0f;
		}
		
		if(triggered && !complete){
			float deltaDistance = -1f * Time.deltaTime * speed;
			transform.Translate(0f, 0f, deltaDistance, Space.Self);
			
			distanceTraveled += Mathf.Abs( deltaDistance );
			
			// With the defaults it stops after 22 units, 2 past its starting point.
			if(distanceTraveled > (distanceOut + overshoot)){
				complete = true;
			}
		}
	}
	
	public void Trigger(){
		triggered = true;
	}
	
	private void Restart(){
		initialized = false;
		complete = false;
		distanceTraveled = 0f;
		triggered = false;
	}
}

/*
 * Spins an object each frame at per-axis speeds randomized around base values. It can limit
 * spinning to when the player's last recorded position is within spinWhenCloserThan. Restart
 * rerolls the speeds and adds a random starting tilt. OnPickup either keeps the spin or stops it
 * and resets the rotation, depending on spinOnPickup.
 */
using UnityEngine;

public class SimpleSpinning : MonoBehaviour {
	
	private float actualXRot;
	public float xRotationSpeed;
	public float xRotationSpeedVariance;
	public float xRotationStartVariance;

	private float actualYRot;
	public float yRotationSpeed;
	public float yRotationSpeedVariance;
	public float yRotationStartVariance;

	private float actualZRot;
	public float zRotationSpeed;
	public float zRotationSpeedVariance;
	public float zRotationStartVariance;
	
	private Transform myTransform;
	

	private bool isSpinning = false;
	
	public float spinWhenCloserThan = 50f;
	public bool spinOnPickup = true;
	public bool checkDistance = true;
	
	// Use this for initialization
	void Start () {
		Restart();
	}
	
	// Update is called once per frame
	void Update () {
		if(isSpinning) {
			// With checkDistance off, the object spins wherever the player is.
			if(!checkDistance || Vector3.Distance(myTransform.position, PlayerController.lastRecordedLocation) < spinWhenCloserThan) {
				myTransform.Rotate(
					actualXRot * Time.deltaTime,
					actualYRot * Time.deltaTime,
					actualZRot * Time.deltaTime,
					Space.Self);	
			}
		}
	}
	
	void Restart() {
		isSpinning = true;
		// myTransform is cached only here, so Update relies on Start having called Restart.
		myTransform = transform;
		// For example, speed 90 with variance 30 gives a rate between 60 and 120 degrees per
		// second.
		actualXRot = xRotationSpeed + Random.Range(-xRotationSpeedVariance, xRotationSpeedVariance);
		actualYRot = yRotationSpeed + Random.Range(-yRotationSpeedVariance, yRotationSpeedVariance);
		actualZRot = zRotationSpeed + Random.Range(-zRotationSpeedVariance, zRotationSpeedVariance);
		float xRotStart = Random.Range(-xRotationStartVariance, xRotationStartVariance);
		float yRotStart = Random.Range(-yRotationStartVariance, yRotationStartVariance);
		float zRotStart = Random.Range(-zRotationStartVariance, zRotationStartVariance);
		// The start tilt is added to the current rotation, so repeated Restarts stack on top of
		// each other.
		transform.Rotate(xRotStart, yRotStart, zRotStart, Space.Self);
	}
	
	void OnPickup() {
		isSpinning = spinOnPickup;
		if(!isSpinning) {
			// With spinOnPickup off, the object stops spinning and snaps back to its unrotated
			// local pose.
			myTransform.localRotation = Quaternion.identity;
		}
	}
}

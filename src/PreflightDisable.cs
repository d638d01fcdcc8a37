using UnityEngine;

//disable the attached object at start, and re-enable it + broadcast self when GameState flag goes down
//used to set up animations for flight start
public class PreflightDisable : MonoBehaviour {
	
	public GameObject target;
	
	// Use this for initialization
	void Start () {
		target.SetActive(false);
	}
	
	
	// Update is called once per frame
	void Update () {
		
		// Runs each frame until preflight ends, then enables the target, tells children the flight
		// has started, and removes itself so this fires once.
		if (!GameState.preflight)
		{
			target.SetActive(true);
			BroadcastMessage("FlightStart", SendMessageOptions.DontRequireReceiver);
			Destroy(this);
		}
	}
}

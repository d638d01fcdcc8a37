/*
 * Lets a level segment run alone: Awake creates the player, HUD and game controller from its
 * fields unless objects with those tags already exist, and the first Update turns on swipe and
 * shooting if needed, then destroys this object.
 */
using UnityEngine;

public class SegmentTester : MonoBehaviour {
	public GameSceneController gameController;
	public GameObject player;
	public GameObject HUD;

	private bool enableControls;

	void Awake() {
		GameObject existingPlayer = GameObject.FindGameObjectWithTag ("Player");
		if(existingPlayer == null){
			Instantiate (player);
		}

		GameObject existingHUD = GameObject.FindGameObjectWithTag ("HUD");
		if(existingHUD == null){
			Instantiate(HUD);
		}

		GameObject existingController = GameObject.FindGameObjectWithTag ("GameController");
		if(existingController == null){
			Instantiate (gameController);
			// Controls are forced on only when this tester supplied the controller, leaving an
			// existing game's input state alone.
			enableControls = true;
		}
	}
	void Start () {

	}
	
	// Update is called once per frame
	void Update () {
		if (enableControls) {
			TouchControls.swipeEnabled = true;
			Weapon.shootingEnabled = true;
		}
		Destroy (gameObject.gameObject);
	}
}

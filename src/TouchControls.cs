using UnityEngine;

/// <summary>
/// Reads a swipe across the screen and sends its direction as a Swipe message, an angle in radians
/// counter-clockwise from the right.
/// </summary>
public class TouchControls : MonoBehaviour {
	
	public static bool swipeEnabled = false;
	
	// Shorter drags, in pixels, are taps rather than swipes.
	public float minSwipe = 30f;
	
	private Vector3 swipeStart;
	
	// Update is called once per frame
	void Update() {
		if(Input.GetMouseButtonDown(0)) {
			swipeStart = Input.mousePosition;
		}
		if(Input.GetMouseButtonUp(0) && swipeEnabled) {
			Vector3 swipe = Input.mousePosition - swipeStart;
			if(swipe.magnitude >= minSwipe) {
				SendMessage("Swipe", Mathf.Atan2(swipe.y, swipe.x));
			}
		}
	}
}

using UnityEngine;

/// <summary>
/// The camera of the main menu; it hands over to the flight's own view when a flight starts.
/// </summary>
public class MenuCamera : MonoBehaviour {
	
	private static MenuCamera instance;
	
	void Awake() {
		instance = this;
	}
	
	public static void startFlight() {
		if(instance != null) {
			instance.gameObject.SetActive(false);
		}
	}
}

using UnityEngine;

/// <summary>
/// Keeps the last started backdrop so a loader can destroy it on teardown.
/// </summary>
public class PromoBackdrop : MonoBehaviour {
	
	public static PromoBackdrop instance;
	
	// Use this for initialization
	void Start () {
		instance = this;
	}

}

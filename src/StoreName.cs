using UnityEngine;

public class StoreName : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
		
		UILabel label = GetComponent<UILabel>();
								
		// Clears whatever text the label held at start.
		label.text = string.Empty;
	}

}

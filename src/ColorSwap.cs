using UnityEngine;

public class ColorSwap : MonoBehaviour {
	
	public GameObject target;
	public int materialNumber;
	public Color colour = Color.red;
	
	// Use this for initialization
	void Start () {		
		// Alpha is forced to 1 so the chosen colour is fully opaque.
		colour.a = 1.0f;
		renderer.materials[0].color = colour;
	}
	
	// Update is called once per frame
	void Update () {
		
		
	}
	
	//hidden test function
    void OnClick()
    {
		// materialNumber must be a valid index into the target's materials.
		target.renderer.materials[materialNumber].color = colour;

    }
}

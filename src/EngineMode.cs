/*
 * On click, switches every ShipMesh found in the scene to the configured engine mode.
 */
using UnityEngine;

public class EngineMode : MonoBehaviour {
	
	public ShipMesh.EngineState mode;
	
	//hidden test function
    void OnClick()
    {

		Object[] objects = GameObject.FindObjectsOfType<ShipMesh>();
		
		foreach (ShipMesh ship in objects)
		{
			ship.setEngineState(mode);
		}
		
    }
}

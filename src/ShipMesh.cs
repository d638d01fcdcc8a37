using UnityEngine;

//to be attached to a prefab loaded at runtime by a loader
public class ShipMesh : MonoBehaviour {
	
	public enum CargoState
	{
		Off, TractorBeam
	}

	public enum EngineState
	{
		Off, Normal, Boost
	}
	
	
	public GameObject engine;
	public GameObject afterburner;
	public GameObject cargoPickup;
	public GameObject tractorBeam;

	// if engines set before start, dont do auto off.
	private bool autoSetEngine = true;

	// if cargo set before start, dont do auto off.
	private bool autoSetCargo = true;
	
	
	void Start() {
		if(autoSetEngine)
			setEngineState(EngineState.Off);

		if(autoSetCargo)
			setCargoState(CargoState.Off);

	}


	public void setEngineState(EngineState state) {

		autoSetEngine = false;

		if (engine != null)
			engine.SetActive(state ==  EngineState.Normal);

		if (afterburner != null)
			afterburner.SetActive(state ==  EngineState.Boost);

	}

	public void setCargoState(CargoState state) {
		autoSetCargo = false;

		if(tractorBeam != null) {
			tractorBeam.SetActive(state == CargoState.TractorBeam);
		}
	}


}

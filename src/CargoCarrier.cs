/*
 * Places a pooled cargo crate at the ship's pickup point when the carrier restarts or, with
 * delayedPoulation set, when SpawnAt is called, but only if the cargo tutorial is complete and a
 * random roll passes cargoChance. While the crate rides on the ship, its halo is switched off
 * every frame. When the carrier explodes, an attached crate moves onto the traveling path with its
 * halo on, and if enabled a mission dialog plays using the ids captured when the crate was made.
 * When the carrier is relinquished, a crate still attached to the ship goes back to its pool.
 */
using UnityEngine;

public class CargoCarrier : MonoBehaviour {
	
	public ShipMeshLoader shipLoader;
	public PooledObject cargo;
	public bool playCaptureDialog;
	public Dialog.MissionDialog dialogType;
	public bool delayedPoulation = false;
	
	private PooledObject myCargo;
	private bool hasCargo = false;
	
	public float cargoChance = 1f;
	
	private string missionId;
	private string missionStory;
	
	// Use this for initialization
	void Start () {		
		
	}
	
	// Update is called once per frame
	void Update () {
		if(myCargo!=null)
		{
			CargoCrate crate = myCargo.GetComponent<CargoCrate>();
			if(crate!=null)
			{
				crate.activateHalo(false);
			}
		}
	}
	
	void OnExplode()
	{
		if(hasCargo)
		{
			SegmentController segControl = GameSceneController.find().segmentController;
			
			// Only a crate still parented to the ship is released, but hasCargo stays true, so the
			// capture dialog below plays either way.
			if(myCargo.transform.parent == shipLoader.getShip().transform)
			{
				myCargo.transform.parent = segControl.getTravelingPath().transform;
				CargoCrate crate = myCargo.GetComponent<CargoCrate>();
				if(crate!=null)
				{
					crate.activateHalo(true);
				}
				myCargo = null;
			}
			
			if(playCaptureDialog)
			{
				Transmission.missionDialog(missionId,missionStory,dialogType);
			}
		}
	}
	
	void Restart()
	{
		hasCargo = false;
		if(!delayedPoulation)
		{		
			makeCrate();
		}
	}
	
	void OnRelinquish()
	{
		ShipMesh theShip = shipLoader.getShip();
		
		if(myCargo!=null)
		{
			if(myCargo.transform.parent == theShip.transform)
			{
				ObjectPool.Destroy(myCargo.gameObject);
				myCargo = null;
			}
		}
	}
	
	void SpawnAt( float distance )
	{
		if(delayedPoulation)
		{		
			makeCrate();
		}
	}
	
	void makeCrate()
	{
		bool unlocked = Tutorials.tutorialComplete(Player.getCurrent(),Tutorials.Hook.cargo);
		
		// Float Random.Range includes both ends, so a cargoChance of 1 always passes and a
		// cargoChance of 0 passes only on an exact 0 roll.
		if(unlocked&&Random.Range(0f,1f)<=cargoChance)
		{		
			hasCargo = true;
			myCargo = cargo.GetComponent<PooledObject>().GetFromPool();
			
			
			ShipMesh theShip = shipLoader.getShip();
		
			myCargo.transform.parent = theShip.transform;
			myCargo.transform.position = theShip.cargoPickup.transform.position;
			myCargo.transform.rotation = theShip.cargoPickup.transform.rotation;
			theShip.setCargoState(ShipMesh.CargoState.TractorBeam);
			
			GameSceneController game = GameSceneController.find();
			if(playCaptureDialog && game!=null&&game.missionController.isGeneratingMission())
			{			
				missionId = game.missionController.getGeneratingMisssionId();
				missionStory = game.missionController.getGenerationStory();
			}
			
		}
		else
		{
			ShipMesh theShip = shipLoader.getShip();
			theShip.setCargoState(ShipMesh.CargoState.Off);
		}
	}
}

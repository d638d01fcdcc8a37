/*
 * Picks a ship prefab by difficulty and creates one instance as a child of this object. The
 * instance sits at the local origin, keeps the prefab's own rotation and has its engine set to
 * engineMode. loaded stops a second instance from being made; OnRelinquish destroys the instance
 * and clears the flag so a later Restart builds a new one.
 */
using UnityEngine;

//spawns a prefab ship game object as a child of THIS object, centered and inheriting rotation
//used for objects that shouldn't also inherit scale
public class ShipMeshLoader : MonoBehaviour {
	
	public ShipMesh ship;
	public ShipMesh[] easyShips;
	public ShipMesh[] mediumShips;
	public ShipMesh[] hardShips;
	public ShipMesh.EngineState engineMode = ShipMesh.EngineState.Normal;

	private ShipMesh shipInstance;
	private bool loaded = false;
	
	// Use this for initialization
	void Start () {
		if (ship != null)
		{
			Restart();
		}
	}

	public ShipMesh getShip()
	{
		load();
		return shipInstance;
	}

	private void load()
	{
		if (!loaded)
		{		
			loaded = true;
			shipInstance = Instantiate(ship) as ShipMesh;
			Quaternion backupRotation = shipInstance.transform.localRotation;
			shipInstance.transform.parent = transform;
			shipInstance.transform.localPosition = Vector3.zero;
			shipInstance.transform.localRotation = backupRotation;
			shipInstance.setEngineState(engineMode);
		}
	}

	private void selectShip(ShipMesh[] ships)
	{
		// A null or empty list keeps whatever ship is already set.
		if (ships != null && ships.Length > 0)
		{
			ship = ships [Random.Range(0,ships.Length)];
		}
	}

	void Restart()
	{
		GameSceneController gameController = GameSceneController.find();
		if (gameController != null)
		{
			int curSector = GameSceneController.find().sectorController.getGeneratingSector();
			// Sectors up to 3 use easyShips, 4 to 6 mediumShips and higher ones hardShips; without
			// a scene controller the easy list is used.
			if (curSector <= 3)
			{				
				selectShip(easyShips);
			}
			else if (curSector <= 6)
			{
				selectShip(mediumShips);
			}
			else
			{
				selectShip(hardShips);
			}
		}
		else
		{
			selectShip(easyShips);
		}
		load ();
	}

	void OnRelinquish()
	{	
		if(shipInstance != null)
		{
			Destroy(shipInstance.gameObject);
			loaded = false;
        }
	}
}

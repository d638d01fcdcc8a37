/*
 * In Awake, with probability spawnChance, loads a randomly chosen spaceship prefab from Resources
 * and attaches it as a child at the local origin.
 */
using UnityEngine;

public class RandomShip : MonoBehaviour{
	
	public float spawnChance = 1f;
	
	void Awake () {
		// For example, a spawnChance of 0.25 spawns a ship about a quarter of the time.
		if(Random.Range(0f, 1f) < spawnChance) {
			string[] keys = Spaceship.getAllKeys();
			string key = keys[Random.Range(0, keys.Length)];
			
			Spaceship spaceship = Spaceship.get(key);
			
			GameObject adversary = Instantiate(Resources.Load("Ships/" + spaceship.prefab)) as GameObject;		
			
			// Reparenting keeps the world rotation, so the prefab's rotation is saved first and
			// reapplied as the local rotation.
			Quaternion prefabRotation = adversary.transform.localRotation;
			adversary.transform.parent = transform;
			adversary.transform.localPosition = Vector3.zero;
			adversary.transform.localRotation = prefabRotation;
		}
	}
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}

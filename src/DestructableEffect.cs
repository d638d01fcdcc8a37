using UnityEngine;

public class DestructableEffect : MonoBehaviour {
	
	public GameObject target;
	public float hpThreshold;
	
	private Destructable destructable;
	
	// Use this for initialization
	void Start () {
	
		destructable = GetComponent<Destructable>();		
	}

	// Update is called once per frame
	void Update () {
	
		// The damage effect turns on once remaining health falls to the threshold.
		target.SetActive(destructable.getHealth()<=hpThreshold);
	
	}
}

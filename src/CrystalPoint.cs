using UnityEngine;

public class CrystalPoint : MonoBehaviour {

	public static CrystalPoint instance;
	
	// Use this for initialization
	void Start () {
		instance = this;
	}
	
}

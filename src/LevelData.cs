/*
 * Holds mission and difficulty-sector arrays set in the inspector; otherwise inert.
 */
using UnityEngine;

public class LevelData : MonoBehaviour {

    public Mission[] missions;
    
    public DifficultySector[] sectors;

    void Start () {
    }
	
	void Update () {
	}
}

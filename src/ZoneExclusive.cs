/*
 * Activates target only while the zone matches; a zone of 0 matches every zone. At Start,
 * currentZone is 0, so only a zone of 0 starts active.
 */
using UnityEngine;

public class ZoneExclusive : MonoBehaviour {
	
	public GameObject target;
	
	public int zone = -1;
	private int currentZone = 0;

	// Use this for initialization
	void Start () {
		target.SetActive(zoneMatch());
	}
	
	private void ChangeZone(string bg){
		currentZone = Backdrop.get(bg).zoneNumber;	
		applyExclusive();
	}
	
	private bool zoneMatch(){
		return (zone == 0 || zone == currentZone);
	}
	
	private void applyExclusive() {
		target.SetActive(zoneMatch());
	}
}

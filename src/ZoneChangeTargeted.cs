/*
 * Sets chosen material indices to given colours at Start and on each ChangeZone, but only when the
 * zone matches. colours[i] goes to the material at indexes[i].
 */
using UnityEngine;

public class ZoneChangeTargeted : MonoBehaviour {
	
	public int zone = -1;
	public Color[] colours;
	public int[] indexes;
	
	private int currentZone = 0;

	// Use this for initialization
	void Start () {
		// currentZone is 0 here, so only a zone of 0 matches at Start.
		if(zoneMatch()) {
			doColourize();
		}
	}
	
	void ChangeZone(string bg){
		currentZone = Backdrop.get(bg).zoneNumber;	
		doColourize();
	}
	
	private bool zoneMatch(){
		return (zone == 0 || zone == currentZone);
	}
	
	private void doColourize(){
		if(zoneMatch()) {
			for( int i = 0; i < indexes.Length; i++ ){
				int index = indexes[i];
				renderer.materials[index].color = colours[i];
				
				Debug.Log(colours[i] + " " + renderer.materials[index].color);
			}
		}	
	}
}

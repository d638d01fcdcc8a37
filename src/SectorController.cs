using UnityEngine;

/// <summary>
/// Tracks two sectors: the one segments are being generated for, which moves on when the mission
/// controller reports a sector's missions all queued, and the one the ship is in (GameState.sector),
/// entered as the ship passes segments.
/// </summary>
public class SectorController : MonoBehaviour {
	
	private int generatingSector;
	
	public int getGeneratingSector() {
		return generatingSector;
	}
	
	public void enterSector(int sector, bool announce) {
		if(sector != GameState.sector) {
			GameState.sector = sector;
			if(announce) {
				Debug.Log("Entering sector " + sector);
			}
		}
	}
	
	void SectorGenerationComplete() {
		generatingSector++;
	}
}

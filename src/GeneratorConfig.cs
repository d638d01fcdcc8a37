using UnityEngine;

/// <summary>
/// Generation settings of one segment, over the stretch of master path it was joined at; the
/// obstacle generator's default config covers the rest. Spawns are parented to it, so they go
/// when the segment is unloaded.
/// </summary>
public class GeneratorConfig : MonoBehaviour {
	public bool allowScheduledObstacles = true;
	public bool coinsOnlyOnPath;
	public bool noPowerups;
	public bool fixSafeLane;
	public int fixedSafeLaneNumber;
	public ObstacleSet obstacleSet;
	
	private int rotation;
	private float start;
	private float end;
	private int sector;
	private string backdrop = string.Empty;
	
	public int getRotation() {
		return rotation;
	}
	public void setRotation(int r) {
		rotation = r;
	}
	public float getStart() {
		return start;
	}
	public void setStart(float dist) {
		start = dist;
	}
	public float getEnd() {
		return end;
	}
	public void setEnd(float dist) {
		end = dist;
	}
	public void setSector(int num) {
		sector = num;
	}
	public string getBackdrop() {
		return backdrop;
	}
	public void setBackdrop(string bg) {
		backdrop = bg;
	}
	
	/// <summary>
	/// The blockouts placed under this config.
	/// </summary>
	public BlockoutSegment[] getBlockouts() {
		return GetComponentsInChildren<BlockoutSegment>(true);
	}
	
	/// <summary>
	/// A config without its own set uses PrefabDefines' default obstacles.
	/// </summary>
	public ObstacleSet getObstacleSet() {
		return obstacleSet != null ? obstacleSet : PrefabDefines.instance.defaultObstacles;
	}
}

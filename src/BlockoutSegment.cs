using UnityEngine;

/// <summary>
/// Marks the stretch of a segment between the start and end objects where lanes are blocked or
/// kept clear, and whether pickups may go there. Lanes are numbered in the segment's own frame.
/// </summary>
public class BlockoutSegment : MonoBehaviour {
	public GameObject start;
	public GameObject end;
	public bool allowPickups = true;
	public int[] blockedLanes = new int[0];
	public int[] clearLanes = new int[0];
}

using UnityEngine;

/// <summary>
/// Keeps the master path ahead of the ship: while it reaches less than lookAhead past the ship,
/// the next segment's scene is loaded, and its LevelSegment joins itself to the path through
/// AddSegment.
/// </summary>
public class SegmentController : MonoBehaviour {
	
	public MasterPath travelingPath;
	public float lookAhead = 200f;
	
	private SegmentGenerator generator = new SegmentGenerator();
	// One segment at a time: the next is loaded once the last has joined the path.
	private bool loading;
	
	void Update () {
		if(!loading) {
			if(travelingPath.getDistanceToEnd() < lookAhead) {
				Segment segment = generator.nextSegment();
				loading = true;
				Application.LoadLevelAdditive(segment.scene);
			} else {
				// The flight scene is ready once the path first reaches far enough.
				LoadFlight.segmentComplete = true;
			}
		}
	}
	
	public void AddSegment(LevelSegment segment) {
		travelingPath.addSegment(segment);
		loading = false;
	}
	
	public MasterPath getTravelingPath() {
		return travelingPath;
	}
	
	public SegmentGenerator getGenerator() {
		return generator;
	}
}

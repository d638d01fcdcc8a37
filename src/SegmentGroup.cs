using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// One element of a mission's "segmentGroups": count segments drawn at random from segments, for
/// example {"segments": ["rings", "tunnel"], "count": 2}.
/// </summary>
public class SegmentGroup {
	public string[] segments;
	public int count;
	
	public SegmentGroup(JSONObject obj) {
		segments = JSONUtils.getStringArray(obj, "segments", string.Empty);
		count = JSONUtils.getInt(obj, "count", 1);
	}
	
	/// <summary>
	/// A random segment of the group that is valid for the sector. Like Mission's pick, it throws
	/// when none is.
	/// </summary>
	public Segment pickSegment(int sector) {
		List<Segment> valid = new List<Segment>();
		foreach(string id in segments) {
			Segment segment = Segment.get(id);
			if(segment.validForDifficulty(sector)) {
				valid.Add(segment);
			}
		}
		return valid[Random.Range(0, valid.Count)];
	}
}

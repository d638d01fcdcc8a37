using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Holds the segment groups of the missions being generated and picks the segments to load from
/// them, group by group.
/// </summary>
public class SegmentGenerator {
	
	private Queue<SegmentGroup> groups = new Queue<SegmentGroup>();
	private int usedFromGroup;
	
	public void addSegmentGroup(SegmentGroup group) {
		groups.Enqueue(group);
	}
	
	/// <summary>
	/// Once the groups are used up the mission controller is told, and queues the next mission's
	/// (the first mission's too). The sector is read after that, since it may move the sector on.
	/// </summary>
	public Segment nextSegment() {
		GameSceneController gs = GameSceneController.find();
		if(groups.Count == 0) {
			gs.missionController.SendMessage("MissionGenerationComplete");
		}
		SegmentGroup group = groups.Peek();
		Segment segment = group.pickSegment(gs.sectorController.getGeneratingSector());
		usedFromGroup++;
		if(usedFromGroup >= group.count) {
			groups.Dequeue();
			usedFromGroup = 0;
		}
		return segment;
	}
}

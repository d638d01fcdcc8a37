using System.Collections.Generic;

/// <summary>
/// Spans of path distance reserved in one lane (or for pickups). Safe spans carry the safe route,
/// Blocked spans hold obstacles, strands and blockouts.
/// </summary>
public class LaneTracker {

	public enum EntryType {Blocked, Safe}

	private class Entry {
		public EntryType type;
		public float from;
		public float to;
	}

	private List<Entry> entries = new List<Entry>();

	public LaneTracker(string trackerName) {
	}

	/// <summary>
	/// Safe passes where no Blocked span overlaps. Blocked passes only where nothing overlaps, so a
	/// block never closes the safe route. Spans that only touch at an end do not overlap.
	/// </summary>
	public bool check(EntryType type, float from, float to) {
		foreach(Entry e in entries) {
			if(e.from < to && from < e.to && (type == EntryType.Blocked || e.type == EntryType.Blocked)) {
				return false;
			}
		}
		return true;
	}

	public void occupy(EntryType type, float from, float to, string label) {
		Entry e = new Entry();
		e.type = type;
		e.from = from;
		e.to = to;
		entries.Add(e);
	}
}

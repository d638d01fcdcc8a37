// Stand-in for Flurry analytics: records each event logged, with its parameters, so a test can read
// them.
using System.Collections.Generic;

public static class Flurry {
	public static List<FlurryEvent> events = new List<FlurryEvent>();

	public static void logEvent(string name, Dictionary<string, string> parameters) {
		FlurryEvent e = new FlurryEvent();
		e.name = name;
		e.parameters = parameters;
		events.Add(e);
	}
}

public class FlurryEvent {
	public string name;
	public Dictionary<string, string> parameters;
}

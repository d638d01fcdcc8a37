// Helper of the outside-code stand-ins (not outside code itself): runs what a device SDK would
// answer asynchronously on a later frame, from a hidden object the engine's frame loop updates.
using System;
using System.Collections.Generic;
using UnityEngine;

public class Later : MonoBehaviour {
	private static Later instance;
	private List<Action> queue = new List<Action>();
	private List<int> frames = new List<int>();
	
	public static void run(Action answer) {
		if(instance == null) {
			GameObject go = new GameObject("StandInAnswers");
			DontDestroyOnLoad(go);
			instance = go.AddComponent<Later>();
		}
		instance.queue.Add(answer);
		instance.frames.Add(Time.frameCount);
	}
	
	void Update() {
		// Answers queued this frame wait for the next one, in the order they were asked.
		while(queue.Count > 0 && frames[0] < Time.frameCount) {
			Action answer = queue[0];
			queue.RemoveAt(0);
			frames.RemoveAt(0);
			answer();
		}
	}
}

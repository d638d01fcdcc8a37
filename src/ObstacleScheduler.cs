using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Offers obstacles that keep their own schedule (a ScheduledObstacle, such as friend ships and
/// daily reward ships) to the obstacle worker once the flight reaches their next spawn distance,
/// and counts their spawns. Distances are absolute flight distances.
/// </summary>
public class ObstacleScheduler : MonoBehaviour {
	
	public Obstacle[] scheduledObstacles;
	
	private int[] spawnCounts;
	private float[] nextSpawns;
	
	void Start () {
		schedule();
	}
	
	/// <summary>
	/// Scheduled again when the flight starts, as the leaderboard and the distance flown today may
	/// have changed while the menu was up.
	/// </summary>
	void FlightStart() {
		schedule();
	}
	
	private void schedule() {
		spawnCounts = new int[scheduledObstacles.Length];
		nextSpawns = new float[scheduledObstacles.Length];
		for(int i = 0; i < scheduledObstacles.Length; ++i) {
			nextSpawns[i] = getSchedule(i).getNextSpawn(0, 0);
		}
	}
	
	public Obstacle[] getReadyObstacles(float absoluteDistance) {
		List<Obstacle> ready = new List<Obstacle>();
		for(int i = 0; i < scheduledObstacles.Length; ++i) {
			if(nextSpawns[i] <= absoluteDistance && getSchedule(i).canSpawn(spawnCounts[i])) {
				ready.Add(scheduledObstacles[i]);
			}
		}
		return ready.ToArray();
	}
	
	/// <summary>
	/// Every spawn is reported; only those of scheduled obstacles are counted and rescheduled.
	/// </summary>
	public void registerSpawn(GameObject spawned, float absoluteDistance) {
		for(int i = 0; i < scheduledObstacles.Length; ++i) {
			if(scheduledObstacles[i].gameObject == spawned) {
				spawnCounts[i]++;
				nextSpawns[i] = getSchedule(i).getNextSpawn(spawnCounts[i], absoluteDistance);
			}
		}
	}
	
	private ScheduledObstacle getSchedule(int i) {
		return scheduledObstacles[i].GetComponent<ScheduledObstacle>();
	}
}

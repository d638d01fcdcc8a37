/*
 * Base for obstacles that report, by number and distance, whether and where they next spawn.
 */
using UnityEngine;

public abstract class ScheduledObstacle : MonoBehaviour {
	
	public abstract bool canSpawn(int number);
	public abstract float getNextSpawn(int number, float distance);
}

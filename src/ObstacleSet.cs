/*
 * Per-segment tuning read by the workers: prefab pools, spawn chances, and spacing intervals in
 * path distance units.
 */
using UnityEngine;

public class ObstacleSet : MonoBehaviour {
    public Obstacle[] obstacles;
    public Obstacle[] scorePickups;
    public Obstacle[] cargoCrates;
    public Clutter[] clutter;
    public float clutterVariance;
    public float cluttetChance;
    public float scoreChance = 1;
    public float additionalScoreChance = 0.5f;
    public float scoreSpacing = 3;
    public float fillInterval = 2;
    public float fillChance = 0.3f;
    public float waypointInterval = 10;
    /// <summary>
    /// Waypoint gaps are drawn from interval ± variance; for example, 10 ± 3 gives 7 to 13.
    /// </summary>
    public float waypointIntervalVariance = 3;
    public float clutterInterval = 10;
    
        
	void Start () {
	
	}
	
	void Update () {
	
	}
	
    
}

/*
 * Walks the safe waypoint list one pair at a time. While the player is near, it may lay a pickup
 * strand from the previous waypoint's lane to the current waypoint's lane.
 */
using UnityEngine;

public class PickupWorker : GeneratorWorker {
    public PickupWorker(GeneratorWorker d) : base(d) {
        
    }
    private bool started = false;
    /// <summary>
    /// Starts at 1 because each step reads the waypoint before it; waypoint 0 is seeded by the
    /// generator.
    /// </summary>
    private int pickupIndex =  1;
    
    public override void Update(ObstacleGenerator generator) {
        GeneratorConfig conf = generator.getConfAt(distance);
        LaneTracker tracker = generator.getPickupTracker();
        float playerDistance = generator.path.getDistance();
        bool playerNearby = playerDistance > (distance-100);
        ObstacleSet set = conf.getObstacleSet();
        
        // Handles at most one waypoint pair per Update; nothing moves until the player is within
        // 100 units and a new waypoint exists.
        if(playerNearby && generator.getWaypointCount() > pickupIndex) {
            
                PathNode previous = generator.getWaypoint(pickupIndex-1);
                PathNode current = generator.getWaypoint(pickupIndex);
                
                pickupIndex++;
                float pickupDistance = current.distance - distance;
                distance = current.distance;
            //spawn extra pickups
            bool spawnedPickups = false;
            
			if(conf.getObstacleSet().scorePickups.Length > 0) {
				bool usePickups = Random.Range(0.0f, 1.0f) < conf.getObstacleSet().scoreChance;
                if(conf.coinsOnlyOnPath) {
                    // With coinsOnlyOnPath, strands are limited to pairs that stay in the same
                    // lane.
                    usePickups = usePickups && previous.lane == current.lane;
                }
				usePickups = usePickups && tracker.check(LaneTracker.EntryType.Safe, previous.distance, current.distance);
                if(usePickups) {
                    // An occupied waypoint gets a gap of scoreSpacing, so the strand stops short
                    // of whatever sits there.
                    float beginSpacing = previous.occupied ? set.scoreSpacing : 0;
                    float endSpacing = current.occupied ? set.scoreSpacing : 0;
                    generator.spawnPickupStrand(conf, previous.lane, current.lane, previous.distance + beginSpacing, current.distance - endSpacing);
				}
			}
        }
        
    }
        
}

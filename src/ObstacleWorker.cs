/*
 * Places regular obstacles by sweeping across lanes at the worker's distance. Each attempt looks
 * at one lane and may fill it with a weighted-random obstacle if the lane tracker allows. It then
 * moves to the next lane, and after the last lane it advances distance by fillInterval.
 */
using UnityEngine;

public class ObstacleWorker : GeneratorWorker {
    
    private int currentLane;
    
    public ObstacleWorker(GeneratorWorker d) : base(d) {
        
    }
    
    public override void Update(ObstacleGenerator generator) {
        float max = generator.getMaxDistance();
        bool success = false;
	    // Up to 20 attempts per Update, stopping at the first spawn or once distance reaches the
	    // path length. trySpawn runs in the increment clause, so the conditions are tested before
	    // each attempt.
	    for(int i = 20; !success && distance < max && i > 0; success = trySpawn(generator), i--) {
            
        }
    }
    
    private bool trySpawn(ObstacleGenerator generator) {
        bool spawned = false;
		//Checks whether the current lane is free, then uses a simple random to decide on a fill.
		GeneratorConfig conf = generator.getConfAt(distance);
        GameSceneController gs = GameSceneController.find();
        
        LaneLayout layout = gs.getCurrentLayout();
        
        float playerDistance = generator.path.getDistance();
        
        // Scheduled obstacles can replace the set only beyond 100 units into this path.
        bool useScheduledObstacles = distance > 100;
        // Generation only proceeds while the player is less than 100 units short of this worker's
        // distance. Otherwise the lane is not advanced either.
        bool playerNearby = playerDistance > (distance - 100);
        if(playerNearby) {
            ObstacleSet set = conf.getObstacleSet();
            Obstacle[] typesToSpawn = set.obstacles;
            float absoluteDistance = generator.getStartDistance() + distance;
            Obstacle[] scheduled = gs.obstacleScheduler.getReadyObstacles(absoluteDistance);
            // Scheduled obstacles are used only when the config allows them and some are ready at
            // this absolute distance.
            if(useScheduledObstacles && conf.allowScheduledObstacles && scheduled.Length > 0) {
                typesToSpawn = scheduled;
            }
            if(typesToSpawn.Length > 0) {
                Obstacle fillTypeToSpawn = getWeighted(typesToSpawn);
                int fillLane = currentLane;
                bool useFill = Random.Range(0.0f, 1.0f) < set.fillChance;
                LaneTracker filltracker = generator.getLaneTracker(fillLane);
                // The checked span covers the obstacle's lead and tail buffers; with lead 2 and
                // tail 3 at distance 40, it covers 40 to 45 and the spawn lands at 42.
                useFill = useFill && filltracker.check(LaneTracker.EntryType.Blocked, distance, distance + fillTypeToSpawn.leadBuffer + fillTypeToSpawn.tailBuffer);
                if(useFill) {
                    generator.spawn(conf, fillTypeToSpawn, distance + fillTypeToSpawn.leadBuffer, fillLane);
                    filltracker.occupy(LaneTracker.EntryType.Blocked, distance, distance + fillTypeToSpawn.leadBuffer + fillTypeToSpawn.tailBuffer, fillTypeToSpawn.name);
                    // The scheduler gets the absolute distance of the lane sweep point, not the
                    // buffered spawn point.
                    gs.obstacleScheduler.registerSpawn(fillTypeToSpawn.gameObject, absoluteDistance);
                    spawned = true;
                }
            }
            
            // With 3 lanes, attempts visit lanes 0, 1 and 2 at one distance, then start again at
            // distance + fillInterval.
            currentLane++;
            if(currentLane >= layout.GetLaneCount()) {
                currentLane = 0;
                distance += set.fillInterval;
            }
        } 
        
        return spawned;
    }
    
}

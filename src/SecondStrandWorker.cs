/*
 * Adds extra single-lane pickup strands in a random lane. A strand is placed only where both the
 * lane tracker and pickup tracker checks pass, and then only with probability
 * additionalScoreChance. Each strand is recorded in the lane tracker.
 */
using UnityEngine;

public class SecondStrandWorker : GeneratorWorker {
    
    private float lengthRandom;
    
    public SecondStrandWorker(GeneratorWorker follows) : base(follows) { }
    
    public override void Update(ObstacleGenerator generator) {
        
        GeneratorConfig conf = generator.getConfAt(distance);
        ObstacleSet set = conf.getObstacleSet();
        GameSceneController gs = GameSceneController.find();
        LaneLayout layout = gs.getCurrentLayout();
        
        //Add a pickup strand to an unoccupied zone
        float length = (.75f * conf.getObstacleSet().waypointInterval) + (.25f * conf.getObstacleSet().waypointIntervalVariance) * lengthRandom;
        float strandChance = conf.getObstacleSet().additionalScoreChance;
        bool spawn = conf.getObstacleSet().scorePickups.Length > 0;
        if(spawn) {
            int lane = Random.Range(0, layout.GetLaneCount());
            LaneTracker lanetracker = generator.getLaneTracker(lane);
            bool blocking = lanetracker.check(LaneTracker.EntryType.Blocked, distance, distance + length);
            LaneTracker pickuptracker = generator.getPickupTracker();
            blocking = blocking && pickuptracker.check(LaneTracker.EntryType.Safe, distance, distance + length);
            if(blocking) {
                bool useStrand = Random.Range(0.0f, 1.0f) < strandChance;
                if(useStrand) {
                    generator.spawnPickupStrand(conf, lane, lane, distance, distance+length);
                    // Records the strand in the lane's tracker so later checks over this span see
                    // it.
                    lanetracker.occupy(LaneTracker.EntryType.Blocked, distance, distance + length, "Pickup Strand");
                }
                // When the checks pass, the span is skipped whether or not the chance roll placed
                // a strand.
                distance = distance + length; //move along after spawning
                lengthRandom = Random.Range(-1.0f, 1.0f); //Randomize for next go
            }
        }
        
        // Runs on every Update, so each call moves at least fillInterval even when nothing is
        // placed.
        distance += set.fillInterval;   //Moves the check along faster
    }
    
}

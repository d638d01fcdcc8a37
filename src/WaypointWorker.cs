/*
 * Extends the safe path. Each Update picks the next waypoint distance from the set's interval and
 * variance, then chooses a lane from the current one and its neighbours, or the config's fixed
 * lane. Only lanes whose tracker allows a Safe span qualify; the chosen span is marked and a
 * PathNode is appended to the generator.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class WaypointWorker : GeneratorWorker {

    private int waypointLane;

    public WaypointWorker() : base() {
    }
    
    public override void Init(ObstacleGenerator generator) {
        base.Init(generator);
        waypointLane = 0;
    }
    
    public override void Update(ObstacleGenerator generator)  {
        GeneratorConfig conf = generator.getConfAt(distance);
        LaneLayout layout = GameSceneController.find().getCurrentLayout();
        //Advance our waypointing
        ObstacleSet set = conf.getObstacleSet();
        // Float Random.Range; with interval 10 and variance 3, the next waypoint falls 7 to 13
        // units ahead.
        float newDistance = distance + UnityEngine.Random.Range(set.waypointInterval - set.waypointIntervalVariance, set.waypointInterval + set.waypointIntervalVariance);
        List<int> lanes;
        if(!conf.fixSafeLane) {
            // With two neighbours the list becomes [left, right, current, current], so staying has
            // a 1 in 2 chance before filtering.
            lanes = layout.getAdjacentLanes(waypointLane);
            lanes.Add(waypointLane);
            //This looks like a bug here but it's actually just embalanced the odds of staying in the same lane
            lanes.Add(waypointLane);
        } else {
            lanes = new List<int>();
            lanes.Add(conf.fixedSafeLaneNumber);
        }

        int laneNum;
        // Iterates backwards so RemoveAt does not shift entries still to be checked.
        for(int i = lanes.Count - 1; i >=0; --i) {
            laneNum = lanes[i];
            if(!generator.getLaneTracker(laneNum).check(LaneTracker.EntryType.Safe, distance, newDistance)) {
                lanes.RemoveAt(i);
            }
        }
        
        
        if(lanes.Count > 0) {
            int randomLane = lanes[UnityEngine.Random.Range(0, lanes.Count)];
            laneNum = randomLane;
            LaneTracker tracker = generator.getLaneTracker(laneNum);
            tracker.occupy(LaneTracker.EntryType.Safe, distance, newDistance, "waypoint");
            waypointLane = randomLane;
            distance = newDistance;
            
            PathNode wp = new PathNode();
            wp.distance = distance;
            wp.lane = randomLane;
            generator.addWaypoint(wp);
        } else {
            //This is a not good place to be, but it's possible that we've run up against a wall, 
            UnityEngine.Debug.Log("Waypoint Worker stuck at "+distance);
            // No waypoint is added, but distance still moves on, so the next Update tests the
            // following span from the same lane.
            distance = newDistance;
            
        }
    }


}

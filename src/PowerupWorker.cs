/*
 * Walks the safe waypoints and counts down two distance budgets, one for the next powerup and one
 * for the next cargo crate. When a budget is spent and the current waypoint is free, it places
 * that item on the waypoint and marks it occupied. Both budgets are drawn from Constants ranges,
 * and the powerup range shrinks with crew size.
 */
using UnityEngine;
using System.Linq;

public class PowerupWorker : GeneratorWorker {
    private float nextPowerup;
    private float nextCargo;
    public PowerupWorker(GeneratorWorker d) : base(d) {
        // Both budgets are drawn up front, so the first placements wait a full random period.
        scheduleCargo();
        schedulePowerup();
    }
    private bool started = false;
    private int pickupIndex =  1;
    
    public override void Update(ObstacleGenerator generator) {
        GeneratorConfig conf = generator.getConfAt(distance);
        LaneTracker tracker = generator.getPickupTracker();
        float playerDistance = generator.path.getDistance();
        bool playerNearby = playerDistance > (distance-100);
        bool morePoints = generator.getWaypointCount() > pickupIndex;
        if(playerNearby && morePoints) {
            PathNode previous = generator.getWaypoint(pickupIndex-1);
            PathNode current = generator.getWaypoint(pickupIndex);
            // Distance covered since the last handled waypoint; each budget is reduced by this
            // amount when it is not spent here.
            float pickupDistance = current.distance - distance;
            //Cargo and Powerups
            bool useCargo = Tutorials.tutorialComplete(Player.getCurrent(), Tutorials.Hook.cargo) && conf.getObstacleSet().cargoCrates.Length > 0;
            System.Collections.Generic.List<Obstacle> powerups = PrefabDefines.instance.getActivePowerups();
            bool usePowerups = powerups.Count > 0;
            // With noPowerups, neither item is placed and neither budget counts down.
            if(!conf.noPowerups) {
                // Powerups are checked first. If both are due at one waypoint, the powerup takes
                // it, and the cargo budget keeps falling until a later free waypoint.
                if(!current.occupied && usePowerups && nextPowerup <= 0) {
                    Obstacle o = powerups[Random.Range(0, powerups.Count)];
                    generator.spawn(conf, o, current.distance, current.lane);
                    schedulePowerup();
                    current.occupied = true;
                } else {
                    nextPowerup -= pickupDistance;
                }
                if(!current.occupied && useCargo && nextCargo <= 0) {
                    //Cargo!
                    Obstacle[] choices = conf.getObstacleSet().cargoCrates;
                    Obstacle o = choices[Random.Range(0, choices.Length)];
                    generator.spawn(conf, o, current.distance, current.lane);
                    scheduleCargo();
                    current.occupied = true;
                } else {
                    nextCargo -= pickupDistance;
                }
            }
            pickupIndex++;
            distance = current.distance;
        }
        
    }
    
    private void scheduleCargo() {
        float cargoMin = Constants.getInt("nextCargoMin");
        float cargoMax = Constants.getInt("nextCargoMax");
        nextCargo = Random.Range(cargoMin, cargoMax);
    }
    private void schedulePowerup() {
        //decrease the next time by one time for each crew member over 1
        int cc = GameState.activeCrew.Length;    //crew count
        int cm = Mathf.Max(cc - 1, 0);         //crew mod
        // Example: 3 crew gives cm = 2, so each bound drops by twice its crew reduction; 0 or 1
        // crew leaves the bounds unchanged.
        float powerupMin = Constants.getInt("powerupPeriodMin") - cm * Constants.getInt("powerupCrewMinReduction");
        float powerupMax = Constants.getInt("powerupPeriodMax") - cm * Constants.getInt("powerupCrewMaxReduction");
        nextPowerup = Random.Range(powerupMin, powerupMax);
    }
}

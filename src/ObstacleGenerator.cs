/*
 * Fills the master path ahead of the player with obstacles, pickups, powerups and clutter. It
 * holds the shared state that the workers read and write: a safe-path list of waypoints, one
 * LaneTracker per lane, a pickup tracker, and the GeneratorConfigs of appended segments. Update
 * lets each of the six workers run whenever its CanUpdate allows for the current path length.
 * Workers check and occupy trackers before calling the spawn methods here. Blockouts from each
 * config are written into the trackers when the config is added. Distances are along the master
 * path, and startDistance converts them to absolute flight distance for SpawnAt messages.
 */
using UnityEngine;
using System.Collections.Generic;

public class ObstacleGenerator : MonoBehaviour {
    
    private const int MAX_LANES = 5;
    
    private GeneratorWorker[] workers;
    private List<PathNode> safePath ; //Safe path nodes, each holding a distance and the safe lane index
    private LaneTracker[] lanes;
    private LaneTracker pickupTracker;
    public GeneratorConfig defaultConf;
    private List<GeneratorConfig> generatorConfigs;
    public MasterPath path;
    private float startDistance;
    public float extraObstalceSpace = 1.0f;
    
	void Awake() {
		// Created in Awake rather than Start so that addConf can store configs before Start runs.
		generatorConfigs = new List<GeneratorConfig>();
	}
    void Start() {
        LaneLayout layout =  GameSceneController.find().getCurrentLayout();
        safePath = new List<PathNode>();
        // Seeds waypoint 0 at distance 0 in the layout's default lane, so workers that pair
        // waypoints index-1 and index have a previous waypoint from the start.
        PathNode initialWaypoint = new PathNode();
        initialWaypoint.distance = 0;
        initialWaypoint.lane = layout.defaultLane;
        safePath.Add(initialWaypoint);
        lanes = new LaneTracker[MAX_LANES];
        for(int i = 0; i < MAX_LANES; ++i) {
            lanes[i] = new LaneTracker("lane " + i);
        }
        pickupTracker = new LaneTracker("pickups");
        // Workers after the first are each built with an earlier worker passed in; array order
        // also sets their update order within a frame.
        workers = new GeneratorWorker[6];
        int currentWorker = 0;
        workers[currentWorker++] = new WaypointWorker();
        workers[currentWorker++] = new PowerupWorker(workers[0]);
        workers[currentWorker++] = new PickupWorker(workers[1]);
        workers[currentWorker++] = new ObstacleWorker(workers[0]);
        workers[currentWorker++] = new SecondStrandWorker(workers[3]);
        workers[currentWorker++] = new ClutterWorker(workers[0]);
        for(int i = 0; i < workers.Length; ++i) {
            workers[i].Init(this);        
        }
        
    }
    
    void Update() {
        float max = path.getLength(); //get the length of the current path, in distance terms

        //See if any of our workers are due to update
        for(int i = 0; i < workers.Length; ++i) {
            if(workers[i].CanUpdate(max)) {
                workers[i].Update(this);
            }
        }
        
        // Set once the path is longer than 100 units.
        LoadFlight.generatorComplete = max > 100;
    }
    
    public void addConf(GeneratorConfig conf) {
        generatorConfigs.Add(conf);
        BlockoutSegment[] blockouts = conf.getBlockouts();
        for(int i = 0; i < blockouts.Length; ++i) {
            processBlockout(blockouts[i]);
        }
    }
    public void setStartDistance(float dist) {
        startDistance = dist;
    }
    public float getStartDistance() {
        return startDistance;
    }
    public void addWaypoint(PathNode wp) {
        safePath.Add(wp);
    }
    public PathNode getWaypoint(int num) {
        return safePath[num];
    }
    public int getWaypointCount() {
        return safePath.Count;
    }
    
    public LaneTracker getLaneTracker(int laneNum) {
        return lanes[laneNum];
    }
    
    public LaneTracker getPickupTracker() {
        return pickupTracker;
    }
    
    public Spline getPath() {
        return path.path;
    }
    
    public float getMaxDistance() {
        return path.getLength();
    }
    
    /// <summary>
    /// Configs are scanned in the order they were added, so the last match wins. The bounds are
    /// strict: with configs [0,50] and [50,120], distance 50 matches neither and returns
    /// defaultConf.
    /// </summary>
    public GeneratorConfig getConfAt(float distance) {
        GeneratorConfig conf = defaultConf;
        foreach(GeneratorConfig genConf in generatorConfigs) {
            if(genConf.getStart() < distance && genConf.getEnd() > distance) {
                conf = genConf;
            }
        }
        return conf;
    }
    
    private void processBlockout(BlockoutSegment b) {
        // The blockout's start and end objects are projected onto the master path by closest-point
        // search and turned into distances.
        float beginParam = path.path.GetClosestPointParam(b.start.transform.position, 5, 0.0f, 1.0f, 0.01f);
        float endParam = path.path.GetClosestPointParam(b.end.transform.position, 5, 0.0f, 1.0f, 0.01f);
        float beginDist = path.path.ConvertNormalizedParameterToDistance(beginParam);
        float endDist = path.path.ConvertNormalizedParameterToDistance(endParam);
        // Uses the config covering the blockout start, so its lanes get that segment's random roll
        // step.
        GeneratorConfig conf = getConfAt(beginDist);
        LaneLayout layout = GameSceneController.find().getCurrentLayout();
        if(!b.allowPickups) {
            pickupTracker.occupy(LaneTracker.EntryType.Blocked, beginDist, endDist, "Blockout");
        } 
        foreach(int blockLane in b.blockedLanes) {
            int occupyLane = blockLane;
            // Lanes missing from the layout are skipped, and a rotated index is used only if it
            // fits the tracker array.
            if(layout.hasLane(occupyLane)) {
                int lane = layout.rotateBy(occupyLane, conf.getRotation());
                if(lane >= 0 && lane < lanes.Length) {
                    lanes[lane].occupy(LaneTracker.EntryType.Blocked, beginDist, endDist, "Blockout");
                }   
            }
        }
        // Clear lanes are marked Safe over the same span, reserving them for the safe path.
        foreach(int freeLane in b.clearLanes) {
            int occupyLane = freeLane;
            if(layout.hasLane(occupyLane)) {
                int lane = layout.rotateBy(occupyLane, conf.getRotation());
                if(lane >= 0 && lane < lanes.Length) {
                    lanes[lane].occupy(LaneTracker.EntryType.Safe, beginDist, endDist, "Blockout");
                }
            }
        }
        
    }
    
    public void spawn(GeneratorConfig conf, Obstacle typeToSpawn, float distance, int lane) {
        LaneLayout layout = GameSceneController.find().getCurrentLayout();
        float splineParam = path.path.ConvertDistanceToNormalizedParameter(distance);
        // A new host is placed at the spline point and given the spline's orientation; the pooled
        // instance is then offset inside it by lane.
        GameObject host = new GameObject(); //A hosting object for the replicated spline
        host.transform.parent = conf.transform;
        host.transform.position = path.path.GetPositionOnSpline(splineParam);
        host.transform.rotation = path.path.GetOrientationOnSpline(splineParam);
        PooledObject pool = typeToSpawn.GetComponent<PooledObject>();
        PooledObject actualReplicate = pool.GetFromPool();
        actualReplicate.transform.parent = host.transform;
        actualReplicate.transform.localRotation = Quaternion.identity;
        // The AutoTrigger gets the path distance and lane of this spawn.
        if(actualReplicate.GetComponent("AutoTrigger") != null) {
            AutoTrigger autoTrigger = actualReplicate.GetComponent("AutoTrigger") as AutoTrigger;
            autoTrigger.setPath(path, distance, lane);
        }
        actualReplicate.transform.localPosition = layout.LanePosition(lane, extraObstalceSpace);

        if(actualReplicate.GetComponent("PathedObstacle") != null) {
            PathedObstacle pathed = actualReplicate.GetComponent("PathedObstacle") as PathedObstacle;
            pathed.path = path.path;
            // Pathed obstacles get the master spline before pathing is activated.
            pathed.ActivatePathing();
        }
        actualReplicate.BroadcastMessage("ChangeZone", conf.getBackdrop(), SendMessageOptions.DontRequireReceiver);
        // SpawnAt gets the absolute flight distance, not the distance on this path.
        actualReplicate.BroadcastMessage("SpawnAt", startDistance + distance, SendMessageOptions.DontRequireReceiver);
    }
    
    public void spawnPickupStrand(GeneratorConfig conf, int laneStart, int laneEnd, float start, float end) {
        LaneLayout layout = GameSceneController.find().getCurrentLayout();
        Obstacle[] typesToSpawn = conf.getObstacleSet().scorePickups;
        Obstacle typeToSpawn;
        PooledObject pool;
        // Clamped so a strand never runs past the current end of the spline.
        end = Mathf.Min(end, path.path.ConvertNormalizedParameterToDistance(1.0f));
        // Example: start 10, end 25, spacing 3 places pickups at 10, 13, 16, 19 and 22. If end is
        // not above start, the loop does not run, which also keeps the division below from hitting
        // zero.
        for(float distance = start; distance < end; distance += conf.getObstacleSet().scoreSpacing) {
            typeToSpawn = GeneratorWorker.getWeighted(typesToSpawn);
            pool = typeToSpawn.GetComponent<PooledObject>();
            float splineParam = path.path.ConvertDistanceToNormalizedParameter(distance);
            // Goes from 0 at start toward 1 at end, sliding each pickup from laneStart's position
            // to laneEnd's.
            float proportion = (distance - start) / (end - start);
            GameObject host = new GameObject(); //A hosting object for the replicated spline
            host.transform.parent = conf.transform;
            host.transform.position = path.path.GetPositionOnSpline(splineParam);
            host.transform.rotation = path.path.GetOrientationOnSpline(splineParam);
            Obstacle actualReplicate = pool.GetFromPool().GetComponent<Obstacle>();
            actualReplicate.transform.parent = host.transform;
            actualReplicate.transform.localRotation = Quaternion.identity;
            actualReplicate.transform.localPosition = Vector3.Lerp(
                layout.LanePosition(laneStart, 0),
                layout.LanePosition(laneEnd, 0),
                proportion
            );
            actualReplicate.BroadcastMessage("ChangeZone", conf.getBackdrop(), SendMessageOptions.DontRequireReceiver);
        }
    }
    
    public void spawnClutter(GeneratorConfig conf, Clutter typeToSpawn, float distance) {
        float splineParam = path.path.ConvertDistanceToNormalizedParameter(distance);
        PooledObject pool = typeToSpawn.GetComponent<PooledObject>();
        PooledObject actualReplicate = pool.GetFromPool();
        // Clutter is parented straight to the config with no host object, and offset in its own
        // local frame below.
        actualReplicate.transform.parent = conf.transform;
        actualReplicate.transform.position = path.path.GetPositionOnSpline(splineParam);
        actualReplicate.transform.rotation = path.path.GetOrientationOnSpline(splineParam);
        
        float theta = Random.Range(0.0f, Mathf.PI*2.0f);
        float regularRandom = Random.Range(0.0f, 1.0f);
        // varianceRandom is at least regularRandom, so a larger scale pushes clutter further out.
        // For example, regularRandom 0.8 places it at 80% or more of the way from minDistance to
        // maxDistance.
        float varianceRandom = Random.Range(regularRandom, 1.0f);
        float distanceFromCenter = typeToSpawn.minDistance + varianceRandom * (typeToSpawn.maxDistance - typeToSpawn.minDistance);
        float scaleModifier = typeToSpawn.minScale + regularRandom * (typeToSpawn.maxScale - typeToSpawn.minScale);
        // Moves the clutter onto a circle of that radius around the spline, in the plane across
        // the spline's forward axis.
        actualReplicate.transform.Translate(distanceFromCenter * Mathf.Sin(theta), distanceFromCenter*Mathf.Cos(theta), 0, Space.Self);
        actualReplicate.transform.localScale = scaleModifier * Vector3.one;
        actualReplicate.BroadcastMessage("ChangeZone", conf.getBackdrop(), SendMessageOptions.DontRequireReceiver);
        actualReplicate.BroadcastMessage("SpawnAt", startDistance + distance, SendMessageOptions.DontRequireReceiver);
    }
    
}

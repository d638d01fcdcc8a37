/*
 * Builds one continuous spline by copying node positions and rotations from each appended
 * LevelSegment, and tracks how far the player has flown along it. Each added segment is aligned to
 * the previous tail. Its generator config gets start and end distances on the combined path, and
 * the segment joins a queue. setCompletion moves the front segment to a despawn queue when the
 * player passes its end distance, then enters the next segment's sector and mission. Update
 * destroys passed segments once more than two are waiting. The queues are created in Awake, so
 * addSegment depends on Awake having run.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class MasterPath : MonoBehaviour {
    public Spline path;
    public ObstacleGenerator generator;
    
    /// <summary>
    /// Front of segmentQueue is the segment currently flown through; despawnQueue holds segments
    /// already passed but not yet destroyed.
    /// </summary>
    private Queue<LevelSegment> segmentQueue;
    private Queue<LevelSegment> despawnQueue;
    
    
    private LevelSegment queueEnd;
    
    /// <summary>
    /// Zero until a segment is started, so the first setCompletion above zero with two queued
    /// segments advances past the first segment.
    /// </summary>
    private float nextSegmentDistance;
    
    private float completion;
    
    //Distance from player's flight to the start of this path
    private float startDistance;
    private string background;
    
    void Awake() {
		segmentQueue = new Queue<LevelSegment>();
		despawnQueue = new Queue<LevelSegment>();
	}
    
	void Start () {
        setBackground(GameSceneController.find().backgroundController.newBackdrop());
	}
	// Update is called once per frame
	void Update () {
        UnloadPrevious();
	}
    
    public Spline getPath() {
        return path;
    }
    
    //Merges a Segment at th end of the path
    public void addSegment(LevelSegment seg) {
        // The first segment keeps its own placement; every later one is aligned to the previous
        // tail.
        if(queueEnd != null) {
            seg.startAt(queueEnd.getPath());
        }
        queueEnd = seg;
        GameSceneController gs = GameSceneController.find();
        
        // Length before this segment's nodes are appended, which is where the segment starts on
        // the combined path.
        float currLen = getLength();
        
        if(seg.generatorConfig != null) {
            GeneratorConfig conf = seg.generatorConfig;
            conf.setStart(currLen);
            conf.setSector(gs.sectorController.getGeneratingSector());
            conf.setBackdrop(background);
        }
        
        
        seg.setBackdrop(background);
        
        Spline segmentSpline = seg.path;
        
        //starting index is 1 once the path has nodes, because the first node of the newly appended spline is the same as the last node of the existing path
        int startingIndex = path.splineNodesArray.Count > 0 ? 1 : 0;
        // Positions and rotations are set after parenting, so the copied nodes keep the segment's
        // world placement.
        for(int i = startingIndex; i < segmentSpline.splineNodesArray.Count; ++i) {
            SplineNode node = segmentSpline.splineNodesArray[i];
            GameObject nodeHost = path.AddSplineNode();
            nodeHost.transform.parent = path.transform;
            nodeHost.transform.position = node.transform.position;
            nodeHost.transform.rotation = node.transform.rotation;
        }
        // Must run before getLength below; otherwise the config end and segment end would not
        // include the new nodes.
        path.UpdateSpline();
        
        if(seg.generatorConfig != null) {
            GeneratorConfig conf = seg.generatorConfig;
            conf.setEnd(getLength());
            generator.addConf(conf);
        }
        
        // Cumulative path length; setCompletion compares the player's distance against this value
        // via nextSegmentDistance.
        seg.setEndDistance(getLength());
        
        segmentQueue.Enqueue(seg);

        
    }
    
    public void setBackground(string bg) {
        background = bg;
    }
    
    public string getBackground() {
        return background;
    }
    
    public float getDistanceToEnd() {
        return getLength() - completion;
    }
    
    public float getDistance() {
        return completion;
    }
    
    public float getLength() {
        return path.ConvertNormalizedParameterToDistance(1.0f);
    }
    
    public void setCompletion(float dist) {
        completion = dist;
        // Needs at least two queued segments so that AdvanceSegment can Peek a next segment after
        // dequeuing the current one.
        if(segmentQueue.Count  > 1) {
            // Advances at most one segment per call, even if dist has passed several end
            // distances.
            if(dist > nextSegmentDistance) {
                AdvanceSegment();
            }
        }
    }
    
    public void setStartDistance(float dist) {
        startDistance = dist;
        generator.setStartDistance(dist);
    }
    
    /// <summary>
    /// Absolute flight distance at which this path ends.
    /// </summary>
    public float getEndDistance() {
        return startDistance + getLength();
    }
    
    public void cleanup() {
        // Destroys both passed and pending segments, emptying the queues.
        while(despawnQueue.Count > 0) {
            unloadSegment(despawnQueue.Dequeue());
        }
		while(segmentQueue.Count > 0) {
			unloadSegment(segmentQueue.Dequeue());
		}
    }
    
    private void AdvanceSegment() {
        if(segmentQueue.Count > 0) {
            despawnQueue.Enqueue(segmentQueue.Dequeue());
            StartSegment(segmentQueue.Peek());
        }
    }
    private void StartSegment(LevelSegment seg) {
        Debug.Log("Entering: " + seg.gameObject.name + " => " + seg.getEndDistance());
        GameSceneController gs = GameSceneController.find();
        // The sector is entered before the mission starts, and both use the values recorded on the
        // segment when it was created.
        gs.sectorController.enterSector(seg.getSectorNumber(), true);
        gs.missionController.startMission(seg.getMissionNumber(), seg.getSectorNumber());
        nextSegmentDistance = seg.getEndDistance();
    }
    
    private void UnloadPrevious() {
        // Keeps the two most recently passed segments; a third causes one unload per frame, oldest
        // first.
        if(despawnQueue.Count > 2) {
            unloadSegment(despawnQueue.Dequeue());
        }
    }
    
    private void unloadSegment(LevelSegment seg) {
        Debug.Log("Unloading: " + seg.gameObject.name);
        // Lets children respond before the GameObject is destroyed.
        seg.BroadcastMessage("Relinquish", SendMessageOptions.DontRequireReceiver);
        Destroy(seg.gameObject);
    }
}

/*
 * Keeps a growing list of missions plus an index for the mission being generated, separate from
 * currentMission, which is the one the player is flying. Each MissionGenerationComplete message
 * either moves on to the next listed mission or creates a new one. It then hands that mission's
 * segment groups to the segment generator and picks a story. A per-sector countdown triggers a
 * SectorGenerationComplete broadcast. startMission later switches currentMission when the player
 * reaches a segment tagged with that mission index.
 */
using UnityEngine;
using System;

public class MissionController : MonoBehaviour {

    public static int MAX_STARS = 3;
    
    private string generatingStory; //upcoming story
    private string generatingMissionId;
    
    /// <summary>
    /// Starts at -1 so the first generation lands on index 0. With a tutorial added in Awake, Count
    /// is 1 and 0 &gt;= 1 is false, so the index steps to 0 and the tutorial is used.
    /// </summary>
    private int generatingMission = -1;
    public Mission currentMission;
    public int currentMissionSector;
    public int missionSector;
    
    public string testMission = string.Empty;
    
    int missionsThisSector;
    public int missionsPerSector = 1;
    
    private System.Collections.Generic.List<Mission> missions = new System.Collections.Generic.List<Mission>();
    public bool missionActive = false;
    
    void Awake() {
        // The tutorial adds one mission to the first sector's budget; with missionsPerSector = 1,
        // the first sector runs two missions.
        missionsThisSector = missionsPerSector;
        if(GameState.tutorial.Length > 0) {
            addMission(GameState.tutorial);
            missionsThisSector++;
        }
    }
	void Start () {
	}
	
	void Update () {
        
	}
    
    private int createMission() {
        string missionId;
        GameSceneController gs = GameSceneController.find();
        int sector = gs.sectorController.getGeneratingSector();
        string forcedMission = Sector.get(sector).forceMission;
		// Priority is the test mission, then the sector's forced mission, then a random mission
		// for the sector.
		if(testMission.Length > 0) {
			Debug.Log("TEST MISSION: " + testMission);
			missionId = testMission;
		} else if(forcedMission.Length > 0) {
            missionId = forcedMission;
			Debug.Log("Sector Mission: " + missionId);
        } else {
			missionId = Mission.getRandomKeyForSector(sector);
			Debug.Log("Creating Mission: " + missionId);

		}
        return addMission(missionId);
    }
    
    private int addMission(string missionId) {
        Mission m = Mission.get(missionId);
        missions.Add(m);
        // Index of the mission just appended; segments store this index and pass it back to
        // startMission.
        return missions.Count - 1;
    }
    
    public Mission getMission(int missionNum) {
        return missions[missionNum];
    }
    
    public int getGeneratingMisssion() {
        return generatingMission;
    }
    
    public string getGeneratingMisssionId() {
        return generatingMissionId;
    }
    
    public string getGenerationStory() {
        return generatingStory;
    }
    
    public bool isGeneratingMission() {
        //Currently always true.
        return true;
    }
    
    public void startMission(int missionNum, int sector) {
        // Indices outside the list, including the initial -1, are ignored.
        if(missionNum >= 0 && missionNum < missions.Count) {
            Mission activeMission = missions[missionNum];
            if(activeMission != currentMission) {
                currentMissionSector = sector;
                currentMission = activeMission;
            }
        }
    }
	
	void MissionGenerationComplete() {
		// The countdown is checked before this call's mission is chosen. The broadcast therefore
		// marks the end of the previous sector, and the counter refills for the next one.
		if(missionsThisSector <= 0) {
            GameSceneController.find().BroadcastMessage("SectorGenerationComplete", SendMessageOptions.DontRequireReceiver);
            missionsThisSector = missionsPerSector;
        }
        SegmentGenerator segGen = GameSceneController.find().segmentController.getGenerator();
        // A new mission is created only when the index has reached the end of the list; otherwise
        // a mission already listed (such as the tutorial) is reused.
        if(generatingMission + 1 >= missions.Count) {
            generatingMission = createMission();
            Debug.Log("New Mission " + generatingMission);
            
        } else {
            generatingMission++;
        }
        Debug.Log("Mission Num: " + generatingMission);
        Mission activeMission = getMission(generatingMission);
        for(int i = 0; i < activeMission.segmentGroups.Length; ++i) {
            segGen.addSegmentGroup(activeMission.segmentGroups[i]);
        }
        generatingMissionId = activeMission.id;
        generatingStory = activeMission.randomStory();
        Debug.Log("Starting Mission " + generatingMission + " " + activeMission.id + " " + generatingStory);
        // Counts this mission against the sector; the next call broadcasts when the count reaches
        // zero.
        missionsThisSector--;
        

	}
}

/*
 * A level piece that carries a spline and, on Start, registers itself with the scene's segment
 * controller, recording which mission and sector were being generated at that moment. startAt
 * places the segment so its spline continues from an earlier spline. It resets the transform,
 * turns the start direction onto the old end direction, rolls around that direction until the up
 * vectors match, applies an optional random roll in steps of 360/rotations, and then translates
 * the start onto the old end. The chosen roll step is handed to the generator config, where
 * blockout lanes get rotated by the same amount.
 */
using UnityEngine;

public class LevelSegment : MonoBehaviour {
    
    public enum MissionStage {Start, Standard, End}
    
    public Spline path;
    public bool randomOrientation = true;
    private int missionNumber;
    private int sectorNumber;
    private MissionStage stage = MissionStage.Standard;
    public int rotations = 4;
    public int minimumDifficulty;
    public GeneratorConfig generatorConfig;
    private float endDistance;
    
    private string backdrop = string.Empty;
    
    
	void Start () {
        path.normalMode = Spline.NormalMode.Up; 
        
        GameSceneController gs = GameSceneController.find();
        if(gs != null) {
            setMissionNumber(gs.missionController.getGeneratingMisssion());
            setSectorNumber(gs.sectorController.getGeneratingSector());
            gs.segmentController.AddSegment(this);
            // Sends the current backdrop to all children; this is the empty string if setBackdrop
            // has not run yet.
            BroadcastMessage("ChangeZone", backdrop, SendMessageOptions.DontRequireReceiver);
        }
	}
	
	void Update () {
	}
    
    public Spline getPath() {
        return path;
    }
    
    public void startAt(Spline oldPath) {
        // The transform is reset first because the Rotate calls below add to the current rotation,
        // so the result depends on starting from identity.
        transform.position = Vector3.zero;
        
        transform.rotation = Quaternion.identity;
        
        Vector3 desiredOrientation = (oldPath.GetOrientationOnSpline(1) * Vector3.forward);
        Vector3 currentOrientation = (path.GetOrientationOnSpline(0) * Vector3.forward);
        
        // Turns the start direction of this spline onto the end direction of the old spline; after
        // this, only a roll around that direction is left to fix.
        Quaternion forwardRotation = Quaternion.FromToRotation(currentOrientation, desiredOrientation);
        this.transform.Rotate(forwardRotation.eulerAngles);
        
        float randomAngle = 0;
        
        int rotation = 0;
        
        if(randomOrientation) {
            // Random.Range with ints excludes the maximum, so rotations = 4 gives a step of 0..3
            // and a roll of 0, 90, 180 or 270 degrees.
            rotation = Random.Range(0, rotations);
            randomAngle = (360f/rotations) * rotation;
        }
        if(generatorConfig != null) {
            // The step is 0 when randomOrientation is false, so the config always gets a value.
            generatorConfig.setRotation(rotation);
        }
        
        Quaternion desiredRotation = oldPath.GetOrientationOnSpline(1);
        Vector3 oldUpDirection = desiredRotation * Vector3.up;   // local up from desired orientation
        Vector3 desiredForward = desiredRotation * Vector3.forward;  // local forward from desired orientation
        Quaternion startOrientation = path.GetOrientationOnSpline(0);
        Vector3 newUpDirection = startOrientation * Vector3.up;
        // Vector3.Angle is unsigned (0 to 180), so the direction of the roll is found by trial
        // below.
        float fixAngle = Vector3.Angle(newUpDirection, oldUpDirection);       // how much to fix rotation

        
        Quaternion rotationFix = Quaternion.AngleAxis(-fixAngle, desiredForward);   // quaternion of rotation fix

        // This trial applies -fixAngle to the new up vector. If the result still differs from the
        // old up by more than 5 degrees, the roll went the wrong way, so the sign is flipped.
        if(Vector3.Angle(oldUpDirection, rotationFix * newUpDirection) > 5.0f) {
            fixAngle = -fixAngle;
        }
        
        rotationFix = Quaternion.AngleAxis(-fixAngle, desiredForward);   // quaternion of rotation fix
        transform.Rotate(desiredForward, -fixAngle, Space.World);

        transform.Rotate(desiredForward, randomAngle, Space.World);
        
        // The segment is still at the origin here, so this offset is the gap between the old
        // path's end and this path's start.
        transform.position = oldPath.GetPositionOnSpline(1) - path.GetPositionOnSpline(0);
        
        
        
        // Each node is turned back by the random roll around the spline's forward direction at its
        // closest-point parameter. Only the node orientations lose the roll; the segment's
        // placement keeps it.
        foreach(SplineNode node in path.SplineNodes) {
            float param = path.GetClosestPointParam(node.transform.position, 5, 0.0f, 1.0f, 0.01f);
            Vector3 normal = path.GetOrientationOnSpline(param) * Vector3.forward;
            node.transform.Rotate(normal, -randomAngle, Space.World);
        }
        
        if(oldPath.GetComponent("GeneratorConfig") && path.GetComponent("GeneratorConfig")) {
            GeneratorConfig oldGen = oldPath.GetComponent("GeneratorConfig") as GeneratorConfig ;
            GeneratorConfig currentGen = path.GetComponent("GeneratorConfig") as GeneratorConfig;
        }
    }

    
    public MissionStage getMissionStage() {
        return stage;
    }
    public void setMissionStage(MissionStage ms) {
        stage = ms;
    }
    
    public int getMissionNumber() {
        return missionNumber;
    }
    public void setMissionNumber(int num) {
        missionNumber = num;
    }
    public int getSectorNumber() {
        return sectorNumber;
    }
    public void setSectorNumber(int num) {
        sectorNumber = num;
    }
    public void setEndDistance(float amt) {
        endDistance = amt;
    }
    
    public void setBackdrop(string bg) {
        backdrop = bg;
    }
    
    public float getEndDistance() {
        return endDistance;
    }
    /// <summary>
    /// Distance at normalized parameter 1, which is the full spline length.
    /// </summary>
    public float getLength() {
        return path.ConvertNormalizedParameterToDistance(1);
    }
}

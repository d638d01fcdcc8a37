using UnityEngine;
using System.Collections.Generic;

public class LaneLayout : MonoBehaviour {

	
	// Gets the number of lanes in this shape
	public int GetLaneCount(){
        return lanes.Length;
	}
    public int GetDefaultLane()
    {
        return defaultLane;
    }
    public int GetRandomLane()
    {
        return UnityEngine.Random.Range(0, lanes.Length);
    }
    // Gets the lane in a fixed window around theta
    public int GetLaneInDirection(float theta, int fromLane)
    {
        Vector3 currentVector = lanes[fromLane];
        List<int> toCheck = getAdjacentLanes(fromLane);
        // A lane at the origin acts as the center; it is never a candidate for staying put.
        if (currentVector != Vector3.zero)
        {
            toCheck.Add(fromLane);
        }
        int lane = fromLane;
        // A starting minimum of PI means any candidate at most 180 degrees off can win, and ties
        // keep the first one found.
        float minAngle = Mathf.PI;
        foreach (int l in toCheck)
        {
            Vector3 v = lanes[l];
            // From the center the current vector is zero, so this gives zero and Atan2 returns 0.
            if (v == Vector3.zero) v = -1.0f * currentVector; //Center is basically opposite of other lanes
            float laneAngle = Mathf.Atan2(v.y, v.x);
            float delta = deltaAngle(theta, laneAngle);
            if (delta < minAngle)
            {
                minAngle = delta;
                lane = l;
            }
        }
        return lane;
    }


    // Returns the vector associated with the given lane
    public Vector3 LanePosition(int laneNum, float extraSpace = 0.0f)
    {
        
        Vector3 position = lanes[0];
        // Lanes past the end fall back to lane 0; negative numbers still throw.
        if (laneNum < lanes.Length)
        {
            position = lanes[laneNum];
        }
        float mag = Vector3.Magnitude(position);

        Vector3 unit = Vector3.Normalize(position);
        // Pushes the point outward along its direction; a lane at the origin normalizes to zero
        // and stays at the origin.
        return (mag + extraSpace) * unit;
    }

	public bool hasLane(int laneNum){
		return laneNum >= 0 && laneNum < lanes.Length;
	}
	
	public List<int> getAdjacentLanes(int laneNum)
	{
		List<int> adjLanes = new List<int>();
		// Each edge stores two lane indices as floats and is undirected.
		foreach(Vector2 edge in adjacencies)
		{
			if (laneNum == (int)edge.x)
			{
				adjLanes.Add ((int)edge.y);
			}
			else if (laneNum == (int)edge.y)
			{
				adjLanes.Add ((int)edge.x);
			}
		}
		return adjLanes;
	}
	
	public List<int> getAllLanes()
	{
		List<int> allLanes = new List<int>();
		for (int i = 0; i < lanes.Length; i++)
		{
			allLanes.Add (i);
		}
		return allLanes;
	}
	
	// Rotates the "layout" of the lanes the given number of times (clockwise)
	public int rotateBy(int laneNum, int amount)
	{
		// rotation maps each lane to its next position; a zero or negative amount returns the lane
		// unchanged.
		for (int i = 0; i < amount; i++)
		{
			laneNum = rotation[laneNum];
		}
		return laneNum;
	}

    private float deltaAngle(float angle1, float angle2)
    {
        float delta = Mathf.Abs(angle2 - angle1);
        // Folds the difference into 0..PI: 350 and 10 degrees are 340 apart, which becomes 20.
        while (delta > Mathf.PI)
        {
            delta = Mathf.Abs(delta - Mathf.PI * 2);
        }
        return delta;
    }


	// Use this for initialization
	void Start () {

	}

	// Update is called once per frame
	void Update () {

	}


    void Awake()
    {
	}

	public Vector3[] lanes;
	public Vector2[] adjacencies;
	public int[] rotation;
    public int defaultLane;

}

/*
 * Job whose progress is the distance flown in the current run, read straight from GameState.
 */
using UnityEngine;

public class DistanceJob : IJob {
	
	public DistanceJob () {}

	public string getTypeString()
	{
		return "distance";
	}
	
	public float getGameProgress()
	{
		return GameState.distance;
	}

    public bool canAutoComplete()
    {
        return false;
    }
	
}

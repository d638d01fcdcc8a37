/*
 * Job whose progress is the current sector index, which is -1 right after a reset.
 */
using UnityEngine;

public class SectorJob : IJob {
	
	public SectorJob () {}

	public string getTypeString()
	{
		return "sector";
	}
	
	public float getGameProgress()
	{
		return GameState.sector;
	}

    public bool canAutoComplete()
    {
        return false;
    }
	
}

/*
 * Job whose progress is the number of paint colors the current player owns.
 */
using UnityEngine;

public class OwnPaintJob : IJob {
	
	public OwnPaintJob () {}

	public string getTypeString()
	{
		return "own_paint";
	}
	
	public float getGameProgress()
	{
		return ShipColor.playerNumOwned(Player.getCurrent());
	}

    public bool canAutoComplete()
    {
        return false;
    }
	
}

/*
 * Job whose progress is the number of spaceships the current player owns.
 */
using UnityEngine;

public class OwnShipsJob : IJob {
	
	public OwnShipsJob (){}

	public string getTypeString()
	{
		return "own_ships";
	}
	
	public float getGameProgress()
	{
		return Spaceship.playerNumOwned(Player.getCurrent());
	}

    public bool canAutoComplete()
    {
        return false;
    }
	
}

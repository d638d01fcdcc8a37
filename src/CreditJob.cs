/*
 * Job whose progress is the run's raw coin total from GameState, before any multiplier is applied.
 */
using UnityEngine;

public class CreditJob : IJob {

	public CreditJob () {}
	
	public string getTypeString()
	{
		return "credits";
	}

	public float getGameProgress()
	{
		return GameState.getCoins();
	}

    public bool canAutoComplete()
    {
        return false;
    }
	
}

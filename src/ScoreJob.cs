/*
 * Job whose progress is the current run's score, as a truncated integer.
 */
using UnityEngine;

public class ScoreJob : IJob {
	
	public ScoreJob () {}

	public string getTypeString()
	{
		return "score";
	}
	
	public float getGameProgress()
	{
		return GameState.getScore();
	}

    public bool canAutoComplete()
    {
        return false;
    }
	
}

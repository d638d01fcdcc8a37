/*
 * Job that always reports progress 1 and never auto-completes.
 */
using UnityEngine;

public class TrivialJob : IJob {

	public TrivialJob () {}
	
	public string getTypeString()
	{
		return "trivial";
	}
	
	public float getGameProgress()
	{
		return 1.0f;
	}

    public bool canAutoComplete()
    {
        return false;
    }
	
}

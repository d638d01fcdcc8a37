/*
 * Job whose progress is always 1 and which never auto-completes.
 */
using UnityEngine;

public class SessionJob : IJob {
	
	public SessionJob () {}

	public string getTypeString()
	{
		return "session";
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

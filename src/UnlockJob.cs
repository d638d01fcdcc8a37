/*
 * Job named by an unlock. Its progress is 1 once the current player has that unlock and 0 before
 * that.
 */
using UnityEngine;

public class UnlockJob : IJob {

    private string unlockName;
	public UnlockJob(string name) {unlockName = name;}
	
	public string getTypeString()
	{
		return unlockName;
	}
	
	public float getGameProgress()
	{
		return Player.getCurrent().checkUnlock(unlockName) ? 1.0f : 0.0f;
	}
	
	public bool canAutoComplete()
	{
		return false;
	}
}

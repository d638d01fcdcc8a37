/*
 * A static flag shared by every instance; each one shows its target while the flag is set.
 */
using UnityEngine;

public class ResponseModal : MonoBehaviour {
	
	public GameObject target;
	
	static private bool waiting = false;
	
	// Update is called once per frame
	void Update () {
		target.SetActive(waiting);
	}
	
	static public void startWaiting()
	{
		waiting = true;
	}
	
	static public void endWaiting()
	{
		waiting = false;
	}
}

using UnityEngine;

public class Stats
{
	//used for tallying distance to unlock and display in profile panel
	public const string DISTANCE =  "distance";
}

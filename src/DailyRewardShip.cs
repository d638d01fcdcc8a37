/*
 * Schedules a daily reward ship by distance, and stops spawning once spawns plus the player's
 * daily counter reach limitAmount.
 */
using UnityEngine;

public class DailyRewardShip : ScheduledObstacle {
	
	public float distanceMin;
	public float distanceMax;
	
	public string counterName;
	
	public int limitAmount = 5;
	
	public DailyRewardShip()
	{
	}
	
	override public float getNextSpawn( int number, float distance )
	{	
		float dailyDistance = 0f;
		
		Player p = Player.getCurrent();		
		dailyDistance = p.getDailyDistance();		
		
		// For a range of 100 to 300 and number 2, with 150 already flown today, the base is
		// 200*2-150=250, and then a random 100 to 300 is added.
		float output = (((distanceMin+distanceMax)/2f)*number) - dailyDistance;
		if(number>0)
		{
			output = Mathf.Max(output,0f);
		}
		
		output+= Random.Range(distanceMin,distanceMax);
		return output;
		
	}
	
	override public bool canSpawn( int number )
	{
		int counter =  Player.getCurrent().getDailyCounter(counterName);		
		return number+counter<limitAmount;
	}
}

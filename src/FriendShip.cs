/*
 * Schedules a leaderboard friend's ship as an obstacle. getNextSpawn finds the nearest friend
 * score beyond the current distance, returns it as the spawn distance and stores that friend in a
 * static field shared by all instances. SpawnAt then takes the stored friend as this ship's pilot,
 * picks a cargo crate by distance and attaches a health bar.
 */
using UnityEngine;
using System.Collections.Generic;

public class FriendShip : ScheduledObstacle {

	const float MIN_DISTANCE = 400f;
	
	public float cargoDistance = 500f;
	public PooledObject[] cargoCrates;
	public CargoCarrier cargoCarrier;
	public Destructable destructable;
	public PooledObject healthBar;
	private static SocialUser nextScheduledFriend;
	private SocialUser friend;

	// Use this for initialization
	void Start () {
		
	}

	public override bool canSpawn(int number){
		// The spawn number is ignored; spawning needs a leaderboard manager that is both available
		// and ready.
		return ((GlobalState.leaderboardManager != null) && GlobalState.leaderboardManager.isAvailable() && GlobalState.leaderboardManager.isReady());
	}
	
	public override float getNextSpawn(int number, float distance){
		// float.MaxValue is returned when no friend qualifies, so nothing gets scheduled.
		float next = float.MaxValue;
				
		if(canSpawn(number)){
			SocialUser friend = getNextFriend(distance);
			
			if( friend != null ) {
				next = friend.distance;
				nextScheduledFriend = friend;
								
				Debug.Log("> NEXT FRIEND IS " + friend.firstName + " FROM " + friend.distance + " AT " + distance); 	
			}
		}

		return next;
	}
	
	private SocialUser getNextFriend(float distance){
		List<SocialUser> users = GlobalState.leaderboardManager.getSortedScoreList(LeaderboardManager.Type.Distance);
		SocialUser found = null;

		float next = float.MaxValue;
		// Keeps the smallest distance that is both above the current distance and above
		// MIN_DISTANCE, skipping the entry with the literal id. For example, with scores 300, 450
		// and 900 at distance 200, it picks 450, because 300 is under 400.
		for( int i = users.Count - 1; i >= 0; i--){
			SocialUser user = users[i]; 	
			
			if( user.id != "current_user_id" && user.distance < next && user.distance > distance ){
				if(user.distance > MIN_DISTANCE) {
					next = user.distance;
					found = user;	
				}
			}
		}

		return found;
	}
	
	private void SpawnAt(float distance){
		// The static field holds whichever friend the latest getNextSpawn call chose.
		friend = nextScheduledFriend;
		
		// For example, a distance of 1200 with cargoDistance 500 gives index 2, clamped to the
		// last crate if the array is shorter.
		int i = Mathf.FloorToInt(distance / cargoDistance);
		i = Mathf.Clamp(i, 0, (cargoCrates.Length - 1));
		
		cargoCarrier.cargo = cargoCrates[i];	
		destructable.addHealthBar(healthBar);
	}

	public static string getDebugText(){
		if(nextScheduledFriend == null) {
			return "No next friend";
		}
		
		// Shows how much farther the game must travel to reach the scheduled friend.
		return "Next friend: " + nextScheduledFriend.firstName + " in " + ( nextScheduledFriend.distance - GameState.distance );
	}

	public SocialUser getPilot(){
		return friend;
	}
}

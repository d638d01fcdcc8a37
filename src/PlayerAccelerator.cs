/*
 * Reports the player's speed. It is zero during preflight, equals the tutorial or game speed plus
 * any boost while alive, and after death eases down to zero at playerAccelleration units per
 * second squared.
 */
using UnityEngine;

public class PlayerAccelerator : Accelerator {
	
	public float playerAccelleration = 8f;
	
	private float speed;
	
	public override float getSpeed () {
			float spd = 0f;
					
		if(!GameState.preflight) {
			if(GameState.alive) {
		   		if(TutorialModeAction.tutorialSpeed) {
		    		speed = TutorialModeAction.tutorialSpeedAmount + GameState.speedBoost;
		    	} else {
					speed = GameState.speed + GameState.speedBoost;
		    	}
			}else{
				// For example, from speed 16 with acceleration 8, the ship reaches 0 after 2
				// seconds.
				speed = Mathf.MoveTowards(speed, 0, playerAccelleration * Time.deltaTime);
			}

			spd = speed;
		}
		
		return spd;
	}
}

/*
 * OnPickup awards score and coins and starts a powerup when powerupId is set. It then releases any
 * magnet effect and returns the pickup to the pool. The collected flag and the magnet effect are
 * reset by Restart when the object is reused.
 */
using UnityEngine;

public class Pickup : MonoBehaviour {
	
	public int scoreValue;
	public int coinValue = 1;
	public bool canMagnet = true;
	public string powerupId;
	
	public AudioClip pickupSound;
	
	private PooledObject magnetEffect;
	
	private bool collected = false;

	private void OnPickup() {
		
		// Repeat pickup messages are ignored until Restart, so the rewards are given once per
		// spawn.
		if(collected){ return; }
		collected = true;
		
		GameState.addScore(scoreValue);		
		GameState.addCoins(coinValue);
		
		// An empty powerupId means the pickup carries no powerup.
		if(powerupId.Length > 0) {
			Powerup powerup = Powerup.get(powerupId);
			
			// The duration depends on the current player, and the same value drives both the
			// powerup and its bonus.
			float duration = powerup.getPlayerDuration(Player.getCurrent());
			
			Transmission.fromCrew(powerup.requiredCrew, "use_powerup");
			
			GameState.startPowerup(powerupId, duration);	
			GameState.startBonus(powerup.type, duration);		
		}
		
		if(magnetEffect != null){
			ObjectPool.Destroy(magnetEffect.gameObject);
			magnetEffect = null;
		}
		
		ObjectPool.Destroy(this.gameObject);
	}
	
	private void Restart(){
		collected = false;
		
		if(magnetEffect != null){
			ObjectPool.Destroy(magnetEffect.gameObject);
		}
		
		magnetEffect = null;
	}
	
	public void startMagneting(PooledObject effect){
		magnetEffect = effect;
		
		// The effect is parented and centred here so it follows the pickup until OnPickup or
		// Restart returns it to the pool.
		magnetEffect.transform.parent = this.transform;
		magnetEffect.transform.localPosition = Vector3.zero;
	}
}

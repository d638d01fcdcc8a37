using UnityEngine;

/// <summary>
/// The player's ship: what it flies into, the damage it takes, and its shield.
/// </summary>
public class SpaceshipController : MonoBehaviour {
	
	public GameObject model;
	public Effect explosion;
	
	// Time until the shield starts to recharge again after a hit.
	private float shieldWait = 0f;
	
	// Update is called once per frame
	void Update() {
		if(GameState.alive) {
			shieldWait -= Time.deltaTime;
			if(shieldWait <= 0f) {
				float rate = GameState.shieldRechageRate;
				if(GameState.isBonusActive(Powerup.Type.ShieldRecharge)) {
					rate += GameState.shieldRegenBonus;
				}
				GameState.shieldCharge = Mathf.MoveTowards(GameState.shieldCharge, GameState.maxShields, rate * Time.deltaTime);
			}
		}
	}
	
	/// <summary>
	/// Pickups and crates are collected. Anything else damages the ship unless it is marked
	/// NoDamage; indestructable things take a hit, the rest are crashed into, and all are passed.
	/// </summary>
	void OnTriggerEnter(Collider other) {
		GameObject o = other.gameObject;
		if(!GameState.alive) {
			return;
		}
		
		if(o.GetComponent<Pickup>() != null || o.GetComponent<CargoCrate>() != null) {
			o.SendMessage("OnPickup");
			return;
		}
		
		Obstacle obstacle = o.GetComponent<Obstacle>();
		if(obstacle != null && o.GetComponent<NoDamage>() == null) {
			doDamage(obstacle);
		}
		
		if(o.GetComponent<Indestructable>() != null) {
			o.SendMessage("DoDamage", GameState.damage);
		} else {
			o.SendMessage("DoCrash", SendMessageOptions.DontRequireReceiver);
		}
		o.SendMessage("PassShip", SendMessageOptions.DontRequireReceiver);
	}
	
	/// <summary>
	/// The shield takes what it can of the obstacle's damage and the hull the rest; with no hull
	/// left the ship is disabled.
	/// </summary>
	public void doDamage(Obstacle obstacle) {
		if(GameState.alive) {
			float damage = obstacle.getDamage();
			float absorbed = Mathf.Min(GameState.shieldCharge, damage);
			GameState.shieldCharge -= absorbed;
			GameState.health -= damage - absorbed;
			shieldWait = GameState.shieldDelay;
			
			if(GameState.health <= 0f) {
				GameSceneController.find().doDisable();
			}
		}
	}
	
	void ShipDisabled() {
		Effect effect = Instantiate(explosion) as Effect;
		effect.transform.position = transform.position;
		model.SetActive(false);
	}
	
	void ShipRestored() {
		model.SetActive(true);
	}
}

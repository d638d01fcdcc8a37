using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The ship's gun: once per weapon cooldown it hits the nearest destructable or indestructable
/// object ahead in the ship's lane.
/// </summary>
public class Weapon : MonoBehaviour {
	
	public static bool shootingEnabled = false;
	
	public float range = 40f;
	// How far off the ship's line, sideways or up, a target may sit.
	public float laneWidth = 1.5f;
	
	public AudioClip fireSound;
	
	private float cooldown = 0f;
	
	// Update is called once per frame
	void Update() {
		cooldown -= Time.deltaTime;
		if(shootingEnabled && GameState.alive && cooldown <= 0f) {
			GameObject target = findTarget();
			if(target != null) {
				cooldown = GameState.weaponCooldown;
				GameAudio.playEffect(fireSound);
				
				float amount = GameState.damage;
				if(GameState.isBonusActive(Powerup.Type.ExtraDamage)) {
					amount += GameState.bonusDamageAmout;
				}
				target.SendMessage("DoDamage", amount);
			}
		}
	}
	
	private GameObject findTarget() {
		List<Component> targets = new List<Component>(FindObjectsOfType<Destructable>());
		targets.AddRange(FindObjectsOfType<Indestructable>());
		
		GameObject nearest = null;
		float nearestDistance = range;
		foreach(Component t in targets) {
			Vector3 p = transform.InverseTransformPoint(t.transform.position);
			if(p.z > 0f && p.z < nearestDistance && Mathf.Abs(p.x) < laneWidth && Mathf.Abs(p.y) < laneWidth) {
				nearestDistance = p.z;
				nearest = t.gameObject;
			}
		}
		return nearest;
	}
}

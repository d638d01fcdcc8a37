/*
 * Fires a burst of pooled projectiles. Trigger starts the burst, and Update counts down so that up
 * to shots missiles are launched cooldown seconds apart. Restart clears the state so the weapon
 * can be triggered again.
 */
using UnityEngine;

public class EnemyWeapon : MonoBehaviour {
	
	public PooledObject projectile;
	public int shots = 3;
	public float cooldown = 0.5f;
	
	public AudioClip fireSound;
	
	private bool firing = false;
	private float timeToNextShot = 0f;
	private int shotsFired = 0;
	
	private void Restart() {
		firing = false;
		timeToNextShot = 0f;
		shotsFired = 0;
	}

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		if(firing && shotsFired < shots) {
			timeToNextShot -= Time.deltaTime;
			
			// timeToNextShot starts at 0, so the first missile fires on the first frame after
			// Trigger.
			if(timeToNextShot <= 0f) {
				fire();
			}					
		}
	}
	
	private void fire(){
		timeToNextShot = cooldown;
		shotsFired++;
		
		GameAudio.playEffect(fireSound);
		
		PooledObject missile = projectile.GetFromPool();
		// The missile shares the weapon's parent, so it starts in the same moving frame as the
		// ship that fired it.
		missile.transform.parent = transform.parent;
		missile.transform.position = transform.position;
		missile.transform.rotation = transform.rotation;
	}
	
	private void Trigger(){
		firing = true;
	}
}

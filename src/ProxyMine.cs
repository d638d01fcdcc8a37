/*
 * Runs a proximity mine. Trigger arms it, and once the arming countdown ends, detonate damages the
 * player if within range. It then plays the explosion sound, places a pooled explosion effect,
 * sends OnExplode to its own components and returns the mine to the pool.
 */
using UnityEngine;

public class ProxyMine : MonoBehaviour {
	
	public float damage = 1f;
	public float range = 6f;
	
	public Effect explosion;
	
	public AudioClip armSound;
	public AudioClip explodeSound;	
	
	public float armTime = 2f;
	
	private bool armed = false;
	private float ttl;

	// Use this for initialization
	void Start () {
	
	}
	
	private void Restart(){
		armed = false;
		// The countdown length comes only from Restart, so it must run before the mine is armed.
		ttl = armTime;
	}
	
	// Update is called once per frame
	void Update () {
		if(armed){
			ttl -= Time.deltaTime;
				
			if(ttl <= 0f){
				detonate();	
			}	
		}
	}
	
	private void Trigger(){
		// ArmMine is broadcast to children on every Trigger, but the arming sound plays only the
		// first time.
		BroadcastMessage("ArmMine", SendMessageOptions.DontRequireReceiver);
		
		if(!armed){
			armed = true;
			GameAudio.playEffect(armSound);
		}
	}
	
	private void detonate(){
		SpaceshipController player = GameSceneController.find().player.spaceship;
		
		if(Vector3.Distance(transform.position, player.transform.position) <= range){
			// The damage amount comes from the Obstacle component on the same object.
			player.doDamage(GetComponent<Obstacle>());
		}
		
		GameAudio.playEffect(explodeSound);
		
		PooledObject effect = explosion.GetComponent<PooledObject>().GetFromPool();
		
		effect.transform.position = this.transform.position;
		
		SendMessage("OnExplode", SendMessageOptions.DontRequireReceiver);
		
		ObjectPool.Destroy(gameObject);
	}
}

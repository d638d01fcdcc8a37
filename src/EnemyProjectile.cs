/*
 * Projectile that moves along its local negative z at speed. It returns to the pool once it has
 * travelled more than range, or on a crash after spawning a hit effect.
 */
using UnityEngine;

public class EnemyProjectile : MonoBehaviour {

	
	private float distanceTraveled = 0f;
	
	public float speed = 6f;
	public float range = 24f;
	
	public Effect hitEffect;
	
	void Restart () {	
		distanceTraveled = 0f;
	}
	
	void Start()
	{
		
	}
	
	// Update is called once per frame
	void Update () {		
		
		float step = speed*Time.deltaTime;
		
		
		distanceTraveled+=step;
		
		transform.Translate(0,0,-step,Space.Self);
		
		if(distanceTraveled>range)
		{			
			ObjectPool.Destroy(gameObject);
		}
	}
	
	void DoCrash()
	{
		if(hitEffect)
		{
			Effect clone = Instantiate(hitEffect) as Effect;
			clone.transform.position = transform.position; 
		}
		
		ObjectPool.Destroy(gameObject);
		
	}
}

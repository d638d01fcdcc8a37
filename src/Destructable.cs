/*
 * Object that takes damage until the health for the current sector is used up, then blows up.
 * Blowing up spawns a pooled destroy effect told the current zone and awards score with a widget.
 * It then scatters debris or, on a powerupChance roll, one powerup, credits a counter job and
 * broadcasts OnExplode to children. Finally it returns itself and its health bar to the pool. A
 * pooled health bar appears on the first hit that doesn't destroy it, and is released when the
 * ship passes or the object is relinquished.
 */
using UnityEngine;

public class Destructable : MonoBehaviour {
	
	
	//selection of blow up effects
	public Effect destroyEffect;
	
	private float currentDamage = 0;
	
	//The amount of HP per sector, stay this "sector" if not exist on the array use the last known value
	public float[] health = { 3.0f, 4.0f };
	
	public Obstacle[] debris;
	
	public int debrisAmount;
	
	public float debrisDistance;
	
	public bool immune = false;
	
	public int score = 0;
	
	public CounterJob.Type creditJob = CounterJob.Type.none;
	
	public AudioClip explosionSound;
	public AudioClip hitSound;
	
	public float powerupChance;
	
	private PooledObject healthBar;
	
	private string zone;
	
	// Use this for initialization
	void Start () {
		
	}
	
	void Relinquish()
	{
		if(healthBar!=null)
		{
			ObjectPool.Destroy(healthBar.gameObject);
			healthBar = null;
		}
	}
	
	// A destructable going back to its pool takes its health bar back too.
	void OnRelinquish()
	{
		Relinquish();
	}
	
	void Restart()
	{	
		currentDamage = 0;
	}
	
	void DoDamage( float amt )
	{
		if(!immune)
		{
			currentDamage+=amt;
			
			float maxHealth = 0f;
		
			if(health.Length>0)
			{
				// Sectors beyond the end of the array reuse its last entry, so {3,4} gives 3 in
				// sector 0 and 4 in sector 1 and later. An empty array leaves maxHealth at 0, so
				// any hit destroys the object.
				if(GameState.sector<health.Length)
				{
					maxHealth = health[GameState.sector];
				}
				else
				{
					maxHealth = health[health.Length-1];
				}				
			}
			if(maxHealth<=currentDamage)
			{
				BlowUp(true);
			}
			else if(PrefabDefines.instance!=null)
			{
				PooledObject bar = PrefabDefines.instance.destructableHealthBar;
				
				GameAudio.playEffect(hitSound);
				
				addHealthBar(bar);
			}
		}
	}
	
	public void addHealthBar( PooledObject bar )
	{
		// Each object gets at most one bar, and later hits keep the existing one.
		if(healthBar==null)
		{
			healthBar = bar.GetFromPool();
			healthBar.SendMessage("SetTarget",this);				
		}
	}
	
	void PassShip()
	{
		if(healthBar!=null)
		{
			ObjectPool.Destroy(healthBar.gameObject);
			healthBar = null;
		}
	}
	
	public float getHealth()
	{
		return getMaxHealth()-currentDamage;
	}
	
	public float getMaxHealth()
	{
		float maxHealth = 1f;
		
		if(health.Length>0)
		{
			if(GameState.sector<health.Length)
			{
				maxHealth = health[GameState.sector];
			}
			else
			{
				maxHealth = health[health.Length-1];
			}				
		}
		return maxHealth;
	}
	
	public void DoCrash()
	{
		BlowUp(true);
	}
	
	void ChangeZone( string bg )
	{		
		zone = bg;
	}
	
	public void BlowUp(bool spawnDebris)
	{
		// Immune objects ignore BlowUp just as they ignore damage.
		if(!immune)
		{
			// if the destruction has an effect clone it and pass the position of this crater
			if(destroyEffect)
			{
				PooledObject o = destroyEffect.GetComponent<PooledObject>().GetFromPool();
				
				o.BroadcastMessage("ChangeZone",zone,SendMessageOptions.DontRequireReceiver);
				
				o.transform.position = transform.position;
			}
			
			if(score>0)
			{
				GameState.addScore(score);
				
				int show = GameState.applyScoreMultiplier(score);
				
				ScoreWidget wig = Instantiate(PrefabDefines.instance.scoreWidget) as ScoreWidget;
				wig.setScore(show);
				wig.setTarget(gameObject);
			}
			
			//check if it has debris
			if(spawnDebris)
			{
				int debAmount = debrisAmount;
				float distAmount = debrisDistance;
				
				Obstacle[] debrisArr = debris;
				
				// On a powerup roll, a single powerup replaces all debris and spawns exactly at
				// the object's position.
				if(Random.Range(0f,1f)<powerupChance)
				{
					debrisArr = PrefabDefines.instance.powerups;
					debAmount = 1;
					distAmount = 0f;
				}				
				
				if(debrisArr.Length>0)
				{
					for(int i = 0; i<debAmount;i++)
					{
						Obstacle deb = debrisArr[Random.Range(0,debrisArr.Length)];
						GameObject clone = deb.GetComponent<PooledObject>().GetFromPool().gameObject;
											
						
						// Debris takes this object's parent rather than this object, so it isn't a
						// child of what is pooled below.
						clone.transform.parent = transform.parent;
						clone.transform.position = transform.position+distAmount*Random.onUnitSphere;
						clone.transform.localRotation = Quaternion.identity;
					}
				}
				
				// The counter job is credited only when debris spawning is requested.
				if(creditJob!=CounterJob.Type.none)
				{				
					GameState.addToCounter(creditJob,1);
				}
			}
			
			GameAudio.playEffect(explosionSound);
			
			// This is broadcast before pooling so child components such as CargoCarrier can react
			// to the explosion.
			BroadcastMessage("OnExplode",SendMessageOptions.DontRequireReceiver);
			
			if(healthBar!=null)
			{
				ObjectPool.Destroy(healthBar.gameObject);
				healthBar = null;
			}
			
			
			//finally destroy this crater
			ObjectPool.Destroy(gameObject);
		}
	}
}

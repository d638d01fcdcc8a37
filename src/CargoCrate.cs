/*
 * Cargo crate that rolls its value on restart, hands itself to CargoHolder on its first pickup,
 * and pays the player when awardPlayer is called. Coin crates pay modifiedValue through GameState.
 * Premium crates pay their unscaled value through Economy, and a non-empty dailyCounter is
 * incremented before paying.
 */
using UnityEngine;

public class CargoCrate : MonoBehaviour {
	
	public int minValue;
	public int maxValue = 50;
	
	public bool canMagnet = true;
	
	public AudioClip pickupSound;
	public AudioClip sellSound;
	
	private int actualValue;
	private int modifiedValue;
	
	
	public bool premium;
	
	public string dailyCounter;
	
	public int priority;
	
	public GameObject halo;
	
	public CargoSellEffect sellEffect;
	
	private bool collected = false;
	private bool magneted = false;
	
	// Use this for initialization
	void Start () {
		
		
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	void OnPickup()
	{		
		// Repeated pickups are ignored until Restart clears the flag.
		if(collected)
		{
			return;
		}
				
		collected = true;
		
		
		
		bool added = false;
		
		
		if(Tutorials.tutorialComplete(Player.getCurrent(),Tutorials.Hook.cargo))
		{
			added = CargoHolder.add(this);	
			
			// The halo stays lit when the holder refuses the crate, and a refused crate that was
			// being magneted goes back to its pool.
			activateHalo(!added);
			
			if(!added&&magneted)
			{
				
				ObjectPool.Destroy(gameObject);
			}
		}
	}
	
	public void startMagneting()
	{
		magneted = true;
	}
	
	public int getValue()
	{
		return modifiedValue;
	}
	
	void Restart()
	{
		collected = false;
		magneted = false;
		setLayer("Default");
		
		// Integer Random.Range excludes the max, so the defaults 0 and 50 give values from 0 to
		// 49.
		actualValue = Random.Range(minValue,maxValue);
		
		if(premium)
		{
			modifiedValue = actualValue;
		}
		else
		{
			// Only coin crates scale by the game's cargo value; premium crates are worth their
			// unscaled value.
			modifiedValue = (int)(actualValue*GameState.cargoValue);
		}
		
		activateHalo(true);
	}
	
	public void activateHalo( bool val )
	{
		if(halo!=null)
		{
			halo.SetActive(val);
		}
	}
	
	public void setLayer( string l )
	{
		foreach(Transform t in GetComponentsInChildren<Transform>(true))
		{
			t.gameObject.layer = LayerMask.NameToLayer(l);
		}
	}
	
	public void awardPlayer()
	{
		
		Player p = Player.getCurrent();
		
		int daily = 0;
		
		if(dailyCounter.Length>0)
		{			
			int count = p.getDailyCounter(dailyCounter)+1;
			Player.getCurrent().setDailyCounter(dailyCounter,count);
			if(dailyCounter=="daily_bonus")
			{
				ProgressToaster.showProgressToast("daily_crates",Loc.t("toaster_daily_bonus"),count,5);
			}
			// daily is one past the new count: a stored count of 2 gives count 3 and the tag
			// crate_4.
			daily = count+1;			
		}
		
		if(premium)
		{
			Economy.addPremium( p, actualValue, "cargo_crate", "crate_"+daily );
		}
		else
		{
			GameState.addCoins(modifiedValue);	
			
		}							
	}
	
	public bool isCollected()
	{
		return collected;
	}
}

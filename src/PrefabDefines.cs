using UnityEngine;
using System.Collections.Generic;

//Prefab Objects that are too complicated for database representation
//These are referred to like constants from places that need to construct actors

public class PrefabDefines : MonoBehaviour
{
	public static PrefabDefines instance;

	public Obstacle[] powerups;

	public ObstacleSet defaultObstacles;

	public ScoreWidget scoreWidget;
	public ScoreWidget creditWidget;
	public ScoreWidget premiumWidget;

	public PooledObject destructableHealthBar;

	public CrewDialog crewDialog;
	public ImpulseBuyDialog impulseBuyDialog;
	public OkDialog okDialog;
	public RateUsDialog rateUsDialog;
	public FacebookRewardDialog facebookDialog;
	public GenericDialog videoRewardDialog;

	void Awake()
	{
		if (instance == null)
		{
			instance = this;
		}
	}

	// Use this for initialization
	void Start()
	{
	}

	// Update is called once per frame
	void Update()
	{
	}

	/// <summary>
	/// Filters the powerup prefabs to those whose Pickup names a powerup that can currently be
	/// used; every entry must carry a Pickup component.
	/// </summary>
	public List<Obstacle> getActivePowerups()
	{
		List<Obstacle> available = new List<Obstacle>();
		foreach (Obstacle o in powerups)
		{
			Pickup p = o.GetComponent<Pickup>();
			if (p.powerupId.Length > 0)
			{
				Powerup powerup = Powerup.get(p.powerupId);
				if (powerup.canUse())
				{
					available.Add(o);
				}
			}
		}
		return available;
	}
}

/*
 * Upgrade button for one stat of the ship named by the last ChangeShip broadcast. It shows the
 * next level's cost, or hides the cost when the ship isn't owned or the stat is maxed.
 */
using UnityEngine;

public class UpgradeStatButton : MonoBehaviour {
	
	public UILabel costText;
	public AudioClip soundEffect;
	private Spaceship.StatType stat;
	public OkDialog dialog;
	private string shipId;
	public Tutorials.Hook tutorial;
	public FleetBonusUnlockedDialog fleetBonusDialog;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	public void setStat( Spaceship.StatType val )
	{
		stat = val;
	}
	
	void OnClick()
	{
		Spaceship s = Spaceship.get(shipId);
		Player p = Player.getCurrent();
		int pLevel = s.playerStatLevel(p,stat);
		int[] levels = s.statLevels(stat);
		// pLevel indexes the cost table: at level 2 with costs {100,200,300} the upgrade costs
		// 300, and level 3 counts as maxed.
		if(s.playerHasShip(p) && pLevel<levels.Length)
		{
			if(Economy.impulseCheckCredits(Player.getCurrent(),levels[pLevel]))
			{
				s.playerUpgradeStat(Player.getCurrent(),stat);
				Tutorials.triggerHook(tutorial,Player.getCurrent());
				GameAudio.playEffect(soundEffect);
				
				if(s.playerHasFleetBonus(p))
				{
					FleetBonusUnlockedDialog d = Instantiate(fleetBonusDialog) as FleetBonusUnlockedDialog;
					d.setShip(s);
					GenericDialog.show(d);
				}
			}
		}
		// It persists and rebroadcasts ChangeShip even when nothing was bought, so every button on
		// the screen redraws its cost.
		User.getCurrent().persist();		
		transform.root.BroadcastMessage("ChangeShip",shipId);
	}
	
	void ChangeShip( string shipId )
	{
		this.shipId = shipId;
		Spaceship s = Spaceship.get(shipId);
		Player p = Player.getCurrent();
		int pLevel = s.playerStatLevel(p,stat);
		int[] levels = s.statLevels(stat);
		
		if(!s.playerHasShip(p))
		{
			costText.text = string.Empty;
			costText.gameObject.SetActive(false);
		}
		else if(pLevel>=levels.Length)
		{		
			costText.text = string.Empty;
			costText.gameObject.SetActive(false);
		}
		else
		{
			costText.text = levels[pLevel].ToString();
			costText.gameObject.SetActive(true);
		}
	}
}

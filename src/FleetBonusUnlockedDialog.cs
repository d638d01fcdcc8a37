using UnityEngine;

/// <summary>
/// Shown when a ship's last stat upgrade unlocks its bonus for the whole fleet.
/// </summary>
public class FleetBonusUnlockedDialog : GenericDialog {
	
	public UILabel title;
	public UILabel description;
	
	public void setShip( Spaceship ship )
	{
		title.text = ship.fleetBonusName;
		description.text = ship.fleetBonusDescription;
	}
}

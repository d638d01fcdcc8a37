using UnityEngine;

/// <summary>
/// The hangar's ship display; tells the ships menu which ship is up.
/// </summary>
public class ShipCarousel : MonoBehaviour {
	
	/// <summary>
	/// Opens the carousel on this ship instead of the selected one, once.
	/// </summary>
	public static string selectedShipOverride = string.Empty;
	
	void Start () {
		string shipId = Player.getCurrent().getSelectedShip();
		if(selectedShipOverride.Length>0)
		{
			shipId = selectedShipOverride;
			selectedShipOverride = string.Empty;
		}
		transform.root.BroadcastMessage("ChangeShip",shipId,SendMessageOptions.DontRequireReceiver);
	}
}

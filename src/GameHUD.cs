using UnityEngine;

/// <summary>
/// The player's credits and premium currency, shown over the menus.
/// </summary>
public class GameHUD : MonoBehaviour {
	
	private static GameHUD instance;
	
	public UILabel credits;
	public UILabel premium;
	
	void Start () {
		instance = this;
		updateDisplay();
	}
	
	void updateDisplay()
	{
		Player p = Player.getCurrent();
		credits.text = p.getCredits().ToString();
		premium.text = p.getPremium().ToString();
	}
	
	/// <summary>
	/// A purchase changes the player's currency, so the HUD that is up shows the new amounts.
	/// </summary>
	public static void doOnPurchase()
	{
		if(instance!=null)
		{
			instance.updateDisplay();
		}
	}
}

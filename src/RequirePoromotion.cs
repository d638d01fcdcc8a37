/*
 * Shows target only while the player hasn't bought the promo item, checked once at Start.
 */
using UnityEngine;

public class RequirePoromotion : MonoBehaviour {
	
	public GameObject target;
	public string promo;
	
	// Use this for initialization
	void Start () {
		updateDisplay();
	}
	
	void updateDisplay()
	{
		Player p = Player.getCurrent();
		bool shouldUnlock = !SaleItem.get(promo).playerHasPurchased(p);
		target.SetActive(shouldUnlock);
	}
}

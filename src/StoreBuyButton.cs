/*
 * Shows an item's cost, buys the item on click, then tells the whole UI hierarchy to refresh.
 */
using UnityEngine;

public class StoreBuyButton : MonoBehaviour {
	
	public OkDialog dialog;
	public UILabel text;
	private string itemId;
	
	public void setItem( string id )
	{
		itemId = id;
		updateDisplay();
	}
	
	void updateDisplay()
	{
		SaleItem i = SaleItem.get(itemId);		
		this.text.text = GlobalState.storeManager.getCost(i);
	}
	
	void OnClick()
	{
		Debug.Log("Buy: "+itemId);
		SaleItem i = SaleItem.get(itemId);
		GlobalState.storeManager.buy(i);
		
		
		// Broadcasting from the root lets every StoreEntry re-read its purchase state.
		transform.root.BroadcastMessage("UpdatePanel");
	}
	
}

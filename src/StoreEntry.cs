/*
 * Displays one store item's name, description, icon, sale tag and buy state, and redraws when
 * UpdatePanel is broadcast.
 */
using UnityEngine;

public class StoreEntry : MonoBehaviour {
	
	public UILabel name;
	public UILabel description;
	public UISprite icon;
	public StoreBuyButton buyButton;
	public GameObject promoBanner;
	public GameObject purchased;
	
	public GameObject saleTag;
	public UILabel saleText;
	
	private string itemId;
	
	public void setItem( string id )
	{
		itemId = id;
		buyButton.setItem(id);
		updateDisplay();
	}
	
	void updateDisplay()
	{
		SaleItem i = SaleItem.get(itemId);
		
		name.text = i.name;
		
		string preColour = string.Empty;
		string postColour = string.Empty; 
		
		// NGUI colour tags tint credits and premium descriptions differently, and [-] closes the
		// tint; other categories stay untinted.
		switch(i.category)
		{
			case SaleItem.Category.credits:
			preColour = "[F2F20C]";
			postColour = "[-]";
			break;
			
			case SaleItem.Category.premium:
			preColour = "[E353FB]";
			postColour = "[-]";
			break;
		}
		
		if(i.saleText.Length>0)
		{
			saleTag.SetActive(true);
			saleText.text = i.saleText;
		}
		else
		{
			saleTag.SetActive(false);
		}		
			
		
		description.text = preColour+i.description+postColour;
		
		// Once no more can be bought, the buy button is swapped for the purchased marker.
		bool canBuy = i.playerCanPurchaseMore(Player.getCurrent());
		
		buyButton.gameObject.SetActive(canBuy);
		purchased.SetActive(!canBuy);
		
		icon.spriteName = i.icon;
		promoBanner.SetActive(i.category==SaleItem.Category.boost);
		
	}
	
	void UpdatePanel()
	{
		updateDisplay();
	}
}

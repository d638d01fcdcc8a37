/*
 * Store promotion tied to one sale item: it shows the item's price, buys it on click, and checks
 * each frame until the player owns it. On purchase it queues a thanks dialog, disables itself,
 * loads the thanks scene additively and refreshes the game background for the player's zone.
 */
using UnityEngine;

public class StorePromotion : BasePromotion {
	
	public const string PAINTING_SPECIAL_CASE = "ShipsMenuPainting";
	
	public string storeItemId;
	public UILabel price;
	public GenericDialog thanksDialog;
	public string thanksTarget = "ShipsMenu";
	
	// Use this for initialization
	void Start () {
		
		if(storeItemId.Length>0)
		{
			SaleItem i = SaleItem.get(storeItemId);
		
			if(price!=null)
			{
				price.text = GlobalState.storeManager.getCost(i);
			}
		}
		
	}
	
	// Update is called once per frame
	void Update () {
		if(storeItemId.Length>0)
		{
			SaleItem i = SaleItem.get(storeItemId);
		
			if(i.playerHasPurchased(Player.getCurrent()))
			{				
				onPurchase();
			}
		}
	}
	
	void OnClick()
	{
		SaleItem i = SaleItem.get(storeItemId);
		// A click buys only when the item and store manager exist and the player can still buy
		// more.
		if(i!=null)
		{
			if(GlobalState.storeManager!=null)
			{
				if(i.playerCanPurchaseMore(Player.getCurrent()))
				{				
					GlobalState.storeManager.buy(i);
				}
			}
		}
	}
	
	void onPurchase()
	{	
		
		if(thanksDialog!=null)
		{
			Menu.onLoadDialog = thanksDialog;
		}
		
		// Cleared so the dialog is queued at most once, and the promotion stops polling so the
		// thanks scene loads once.
		thanksDialog = null;
		enabled = false;
		
		
		if(thanksTarget.Length>0)
		{
			// The painting case loads the ships menu and sets the auto-switch flag, rather than
			// loading a scene by that name.
			if(thanksTarget==PAINTING_SPECIAL_CASE)
			{
				thanksTarget = "ShipsMenu";				
				PaintingAutoSwitcher.autoSwitch = true;
			}
			
			Application.LoadLevelAdditive(thanksTarget);			
		}
		
		GameSceneController s = GameSceneController.find();
		if(s!=null)
		{
			s.backgroundController.replaceBackground(Player.getCurrent().getCurrentZone());
		}
	}
	
	override public bool canShow()
	{
		bool output = true;
		// An empty item id always shows; otherwise the item must be buyable and not yet at its
		// limit for the player.
		if(storeItemId.Length>0)
		{			
			SaleItem item = SaleItem.get(storeItemId);
			output = GlobalState.storeManager.canBuy(item)&&item.playerCanPurchaseMore(Player.getCurrent());
		}
		
		return output;
	}
	
}

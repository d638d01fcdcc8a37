using UnityEngine;

public class StoreList : MonoBehaviour {
	
	public StoreHeader header;
	public StoreEntry entry;
	
	private int categoryCount;
	private int entityCount;
	
	public UIGrid grid;
	public BoxCollider gridCollider;
	public GameObject loading;
	
	private bool initialized = false;
	
	public BasePromotion[] promotions;
	
	// Use this for initialization
	void Start () {
		
		// Store data loads asynchronously; the list is filled once Update sees it loaded.
		GlobalState.storeManager.initialize();
		
	}
	
	// Update is called once per frame
	void Update () {
		
		if(!initialized && GlobalState.storeManager.isLoaded())
		{
			initialized = true;
			loading.SetActive(false);
			populate();
		}
	}
	
	/// <summary>
	/// Promotions, boosts, credits, premium: order fixes both the sort-key prefix and the grid
	/// layout.
	/// </summary>
	void populate()
	{
		addPromotions();
		createCategory(SaleItem.Category.boost);	
		createCategory(SaleItem.Category.credits,Loc.t("store_buycredits_title"));
		createCategory(SaleItem.Category.premium,Loc.t("store_buypremium_title"));
		
		// The collider is sized to all grid children so the whole list stays draggable; three
		// children at height 100 give 300, centred at -150.
		float calculatedY = grid.cellHeight * grid.transform.childCount;
		gridCollider.center = new Vector3(0,-calculatedY/2,0);
		gridCollider.size = new Vector3(gridCollider.size.x,calculatedY,0f);
		
		grid.Reposition();	
	}
	
	void createCategory( SaleItem.Category category, string name = "" )
	{
		if(name.Length>0)
		{		
			StoreHeader header = Instantiate(this.header) as StoreHeader;
			header.transform.parent = grid.transform;
			header.transform.localScale = Vector3.one;
			header.setText(name);
			// Names are built as category, "0", entity count, key so the grid sorts entries by
			// category and then by insertion order; the header takes count 0.
			header.gameObject.name = categoryCount+"00"+name;
		}
				
		string[] keys = SaleItem.getAllKeys();				
				
		// The entity count restarts per category at 1, so the header sorts ahead of its entries.
		entityCount = 1;
		
		foreach( string key in keys)
		{
			SaleItem i = SaleItem.get(key);
			
			
			
			// An item is listed only if it matches the category, the store can sell it and it is
			// flagged for the store.
			if(i.category==category && GlobalState.storeManager.canBuy(i) && i.showInStore)
			{				
				StoreEntry entry = Instantiate(this.entry) as StoreEntry;
				entry.transform.parent = grid.transform;
				entry.transform.localScale = Vector3.one;
				entry.setItem(key);		
				entry.gameObject.name = categoryCount+"0"+entityCount+key;
				
				entityCount++;
			}
		}	
		categoryCount++;		
	}
	
	void addPromotions()
	{
		foreach(BasePromotion promoSrc in promotions)
		{
			bool canShow = promoSrc.canShow();
			if(canShow)
			{
				BasePromotion promo = Instantiate(promoSrc) as BasePromotion;	
				promo.transform.parent = grid.transform;
				promo.transform.localScale = Vector3.one;	
				promo.gameObject.name = categoryCount+"0"+entityCount+"promotion";
				entityCount++;
			}
		}	
		// Promotions use category 0, so categories created after them start at 1.
		categoryCount++;
		
	}
}

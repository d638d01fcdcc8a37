/*
 * Fake store for testing: a purchase rewards the player at once, prices come from the item itself,
 * and a one-second wait modal imitates a store round trip. The first instance registers itself as
 * the global store, and later ones destroy their GameObject.
 */
using UnityEngine;

public class DebugStoreManager : MonoBehaviour,IStoreManager{

	public bool initialized = true;
	public bool androidItems = true;
	public bool allItems = true;
	private float waitTime;

	void Awake(){
		if(GlobalState.storeManager == null){
			GlobalState.storeManager = this;
		}else{
			Destroy(gameObject);
		}
	}

	public void initialize(){
	}
	
	/// <summary>
	/// Counts waitTime down and ends the wait modal on the frame it reaches zero or below; zero
	/// means idle.
	/// </summary>
	void Update(){
		if(waitTime > 0){
			waitTime -= Time.deltaTime;
			if(waitTime <= 0){
				ResponseModal.endWaiting();
			}
		}
	}

	public bool isLoaded(){
		return(initialized);
	}

	public bool canBuy(SaleItem item){
		// allItems makes everything buyable; otherwise only items with an Android SKU can be
		// bought, and only while androidItems is set.
		return(allItems || (item.android_sku.Length > 0 && androidItems));
	}

	public void buy(SaleItem item){
		item.rewardPlayer(Player.getCurrent());
		if(AdManager.instance != null){ AdManager.instance.disableAdsForPurchase(); }
		GameHUD.doOnPurchase();
		waitTime = 1f;
		ResponseModal.startWaiting();
	}

	public string storeName(){
		return("Test Store");
	}

	public string getCost(SaleItem item){
		// The "C" format renders the cost as currency for the current culture.
		return(item.cost.ToString("C"));
	}
	
	public void restorePurchases(){
		string[] keys = SaleItem.getAllKeys();
		Player playa = Player.getCurrent();
		foreach(string key in keys){
			SaleItem item = SaleItem.get(key);
			if(item.restorable){
				Debug.Log("Restoring " + item.id);
				item.rewardPlayer(playa);
			}
		}

	}


}

/*
 * Connects the game's store interface to Google Play billing through the Prime31 GoogleIAB plugin.
 * Start subscribes to the plugin's events, and initialize starts billing. Once billing is
 * supported, every SaleItem SKU is queried, which fills skuToInfo with store details, fills
 * purchasedPackages with owned products and sets loaded. Purchases are asynchronous: buy records
 * pendingPurchase, and the success event either rewards a unique item at once or consumes a
 * non-unique one, whose reward comes only when the consume succeeds. cleanInventory consumes
 * leftover non-unique purchases so they are rewarded through that same consume path.
 */
using UnityEngine;
using Prime31;
using System.Collections.Generic;
using System;

public class AndroidPrime31StoreManager : MonoBehaviour,IStoreManager {
	
	/// <summary>
	/// The two parts are joined into the single key string passed to GoogleIAB.init.
	/// </summary>
	private const string K_VAL = "YOUR_GOOGLE_PLAY_LICENSE_KEY_PART_1";
	private const string K_VAL_PART_2 = "YOUR_GOOGLE_PLAY_LICENSE_KEY_PART_2";
	/// <summary>
	/// Set only by a successful inventory query; until then skuToInfo is empty and
	/// purchasedPackages is unassigned.
	/// </summary>
	private bool loaded;
	private Dictionary<string, GoogleSkuInfo> skuToInfo;
	private List<GooglePurchase> purchasedPackages;
	/// <summary>
	/// Checked in the consume success handler to tell a purchase made through buy from one consumed
	/// during cleanup.
	/// </summary>
	private SaleItem pendingPurchase;

	/// <summary>
	/// Handlers are attached here, so plugin events raised before Start runs reach none of them.
	/// </summary>
	void Start(){
		skuToInfo = new Dictionary<string, GoogleSkuInfo>();
		GoogleIABManager.billingSupportedEvent += billingSupportedEvent;
		GoogleIABManager.billingNotSupportedEvent += billingNotSupportedEvent;
		GoogleIABManager.queryInventorySucceededEvent += queryInventorySucceededEvent;
		GoogleIABManager.queryInventoryFailedEvent += queryInventoryFailedEvent;
		GoogleIABManager.purchaseCompleteAwaitingVerificationEvent += purchaseCompleteAwaitingVerificationEvent;
		GoogleIABManager.purchaseSucceededEvent += purchaseSucceededEvent;
		GoogleIABManager.purchaseFailedEvent += purchaseFailedEvent;
		GoogleIABManager.consumePurchaseSucceededEvent += consumePurchaseSucceededEvent;
		GoogleIABManager.consumePurchaseFailedEvent += consumePurchaseFailedEvent;
	}

	/// <summary>
	/// The first call only starts billing setup. After loaded is set, a repeat call instead
	/// consumes one more leftover non-unique purchase.
	/// </summary>
	public void initialize(){
		if(!loaded){
			 GoogleIAB.init( K_VAL + K_VAL_PART_2 );
		}else{
			//Recleanup just in case.... things slipped
			cleanInventory();
		}
	}

	public bool isLoaded(){
		return(loaded);
	}

	/// <summary>
	/// An item is buyable only if the store returned its SKU and the player may own more. A unique
	/// item is also refused if its SKU is among the store's recorded purchases: one matching
	/// productId sets buyable back to false and stops the scan.
	/// </summary>
	public bool canBuy(SaleItem item){
		bool buyable = false;
		buyable = skuToInfo.ContainsKey(item.android_sku) && item.playerCanPurchaseMore(Player.getCurrent());

		//Just to be safe, we always always always check the app store for unique purchases.
		if(buyable && item.unique){
			Debug.Log("Buyable for for " + item.android_sku);
			for (int i = 0; i < purchasedPackages.Count; i++) {
				Debug.Log(purchasedPackages[i].productId);
				if(purchasedPackages[i].productId == item.android_sku){
					buyable = false;
					break;
				}
			}
		}

		return(buyable);
	}

	/// <summary>
	/// Only starts the flow; the reward is granted later by the purchase or consume success
	/// handler, and the wait modal is closed by the purchase success or failure handler.
	/// </summary>
	public void buy(SaleItem item){
		pendingPurchase = item;
		GoogleIAB.purchaseProduct(item.android_sku);

		Track.instance.purchase("attempt", item.android_sku);
		ResponseModal.startWaiting();
	}

	public string storeName(){
		return "Google Play Store";
	}

	/// <summary>
	/// Returns the store's price string from the inventory query; the SKU must be a key of
	/// skuToInfo, or the Dictionary indexer throws KeyNotFoundException.
	/// </summary>
	public string getCost(SaleItem item){
		string cost = string.Empty;

		cost = skuToInfo[item.android_sku].price;
	
		return(cost);
	}

	/// <summary>
	/// Re-grants each recorded purchase that maps to a unique, restorable item with an Android SKU;
	/// ads are disabled, the user saved and the HUD refreshed once, and only if at least one item
	/// was rewarded.
	/// </summary>
	public void restorePurchases(){
		bool update = false;
		for (int i = 0; i < purchasedPackages.Count; i++) {
	  		Debug.Log("Checking: " + purchasedPackages[i].productId);
			string id = SaleItem.getFromAndroidSKU(purchasedPackages[i].productId);
			if(id.Length > 0){
				SaleItem item = SaleItem.get(id);
				if(item != null && item.android_sku.Length > 0 && item.unique && item.restorable){
					item.rewardPlayer(Player.getCurrent());
					update = true;
				}
			}
		}

		if(update){
			//disable ads
			AdManager.instance.disableAdsForPurchase();
			User.getCurrent().persist();
			GameHUD.doOnPurchase();
		}
		
	}

	/// <summary>
	/// Consumes at most one non-unique purchase per call: it removes that entry and breaks at once,
	/// so RemoveAt never shifts the index of a later iteration. The reward follows in
	/// consumePurchaseSucceededEvent.
	/// </summary>
	void cleanInventory(){
		Debug.Log("Cleaning Inventory");
		string[] keys = SaleItem.getAllKeys();
		for (int i = 0; i < purchasedPackages.Count; i++) {
			Debug.Log("Checking: " + purchasedPackages[i].productId);
			string id = SaleItem.getFromAndroidSKU(purchasedPackages[i].productId);
			if(id.Length > 0){
				SaleItem item = SaleItem.get(id);
				if(item != null && item.android_sku.Length > 0 && !item.unique){
					Debug.Log("Cleaning " + item.android_sku);
					GoogleIAB.consumeProduct(item.android_sku);
					purchasedPackages.RemoveAt(i);
					break;
				}
			}
		}
	}

	/// <summary>
	/// Only items with a non-empty android_sku are sent, and the query returns both their store
	/// details and the user's existing purchases.
	/// </summary>
	private void billingSupportedEvent(){		
		Debug.Log( "billingSupportedEvent" );
		string[] keys = SaleItem.getAllKeys();
		List<string> skus = new List<string>();
		foreach(string key in keys){
			SaleItem item = SaleItem.get(key);
			if(item.android_sku.Length > 0){
				Debug.Log("Added " + item.android_sku);
				skus.Add(item.android_sku);
			}
		}
		Debug.Log("Querying store with " + skus.ToArray().Length + " skus");
		GoogleIAB.queryInventory(skus.ToArray());
	}


	private void billingNotSupportedEvent( string error ){
		Debug.Log( "billingNotSupportedEvent: " + error );
	}


	/// <summary>
	/// The purchase list is replaced wholesale, but SKU info is merged by productId, so entries
	/// from an earlier query stay if the store omits them later.
	/// </summary>
	private void queryInventorySucceededEvent( List<GooglePurchase> purchases, List<GoogleSkuInfo> skus ){
		Debug.Log( string.Format( "queryInventorySucceededEvent. total purchases: {0}, total skus: {1}", purchases.Count, skus.Count ) );
		Prime31.Utils.logObject( purchases );
		Prime31.Utils.logObject( skus );

		purchasedPackages = purchases;
		foreach(GoogleSkuInfo sku in skus){
			skuToInfo[sku.productId] = sku;
		}

		loaded = true;
		cleanInventory();
	}


	private void queryInventoryFailedEvent( string error ){
		Debug.Log( "queryInventoryFailedEvent: " + error );
	}


	private void purchaseCompleteAwaitingVerificationEvent( string purchaseData, string signature ){
		Debug.Log( "purchaseCompleteAwaitingVerificationEvent. purchaseData: " + purchaseData + ", signature: " + signature );
	}


	private void purchaseSucceededEvent( GooglePurchase purchase ){
		ResponseModal.endWaiting();
		Debug.Log( "purchaseSucceededEvent: " + purchase );
		string id = SaleItem.getFromAndroidSKU(purchase.productId);
		SaleItem item = SaleItem.get(id);
		Track.instance.purchase("success", item.android_sku);
		//consuming what you just bought is bad. We just need to un-lock it.
		if(item.unique){
			item.rewardPlayer(Player.getCurrent());
			AdManager.instance.disableAdsForPurchase();
			User.getCurrent().persist();
			GameHUD.doOnPurchase();
		}else{
			GoogleIAB.consumeProduct(item.android_sku);
		}
	}


	/// <summary>
	/// Ends the wait, reports the error to both analytics channels, and shows a localized failure
	/// dialog.
	/// </summary>
	private void purchaseFailedEvent( string error ){
		ResponseModal.endWaiting();
		Debug.Log( "purchaseFailedEvent: " + error );
		Track.instance.purchase("failed", error);
		Track.instance.errorLog("android_purchase_" + error);

		OkDialog dialog = Instantiate(PrefabDefines.instance.okDialog) as OkDialog;
		dialog.setText( Loc.t("google_purchase_failed"), Loc.t("btn_confirm"));
		GenericDialog.show(dialog);
	}


	/// <summary>
	/// Grants the reward for a non-unique item. If the consumed item is not pendingPurchase, for
	/// example a leftover consumed by cleanInventory, a resumed dialog names the item.
	/// pendingPurchase is cleared in either case.
	/// </summary>
	private void consumePurchaseSucceededEvent( GooglePurchase purchase ){
		Debug.Log( "consumePurchaseSucceededEvent: " + purchase );
		string id = SaleItem.getFromAndroidSKU(purchase.productId);	
		SaleItem item = SaleItem.get(id);
		Track.instance.purchase("consume_success", item.android_sku);
		//restore to un-unlockable items.
		if(!item.unique){
			item.rewardPlayer(Player.getCurrent());
			AdManager.instance.disableAdsForPurchase();
			User.getCurrent().persist();
			GameHUD.doOnPurchase();
			if(item != pendingPurchase){
				OkDialog dialog = Instantiate(PrefabDefines.instance.okDialog) as OkDialog;
				dialog.setText( Loc.t("google_purchase_resumed", new string[]{"NAME", item.name}), Loc.t("btn_confirm"));
				GenericDialog.show(dialog);
			}
			pendingPurchase = null;
		}
		
	}


	/// <summary>
	/// Reached after the purchase itself succeeded, so the dialog reports a delay rather than a
	/// failure.
	/// </summary>
	private void consumePurchaseFailedEvent( string error ){
		Debug.Log( "consumePurchaseFailedEvent: " + error );
		Track.instance.errorLog("android_consume_" + error);
		Track.instance.purchase("consume_failed", error);

		OkDialog dialog = Instantiate(PrefabDefines.instance.okDialog) as OkDialog;
		dialog.setText( Loc.t("google_purchase_delayed"), Loc.t("btn_confirm"));
		GenericDialog.show(dialog);
	}



}

using UnityEngine;

#pragma warning disable 0618 // MonoBehaviours should not be initialized using the new operator.

using System.Collections.Generic;

/// <summary>
/// Implements IStoreManager for the Amazon store with purchases stubbed out.
/// </summary>
public class KindleStoreManager : MonoBehaviour, IStoreManager {
    #region IStoreManager

    /// <summary>
    /// No setup is done here; buy and restorePurchases also do nothing.
    /// </summary>
    public void initialize() {
    }

    //Check if you've finished initializing yet.
    public bool isLoaded() {
        return loaded;
    }

    //Check if the player can buy a thing.
    public bool canBuy(SaleItem item) {
        // Always false, so the game offers no purchases through this store.
        return false;
    }

    //Ask how much we think the device store is going to charge the user for an item.
    public string getCost(SaleItem item) {
        return skuToInfo[item.kindle_sku].price;
    }

    //Ask the store to buy an item.
    public void buy(SaleItem item) {
    }

    //What do we call the store anyway?
    public string storeName() {
        return "Amazon Store";
    }

    public void restorePurchases() {
    }

    #endregion

    //General variables
    private bool loaded = false;

    //Kindle store variables.
    private Dictionary<string, AmazonItem> skuToInfo;
    private List<string> unavailableSkus;
    private List<string> purchasedSkus;
    private string pendingPurchase;
    private bool initialized;
}

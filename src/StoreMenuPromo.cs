/*
 * Promo shown until the player buys the store package; choosing it opens the store menu, tracked
 * by package id.
 */
using UnityEngine;

public class StoreMenuPromo : BaseMenuPromo {

  public string storePackage;

  public override bool canView() {
    SaleItem item = SaleItem.get(storePackage);
    return !item.playerHasPurchased(Player.getCurrent());
  }

  public override void doPromo() {
    ChangeSceneButton.changeScene("StoreMenu");
  }

  public override string getTrackingId() {
    return storePackage;
  }

}

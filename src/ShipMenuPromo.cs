/*
 * Promo shown while the player lacks the ship; choosing it preselects that ship in the carousel
 * and opens the ship menu.
 */
using UnityEngine;

public class ShipMenuPromo : BaseMenuPromo {

  public string shipId;

  public override bool canView() {
    Spaceship ship = Spaceship.get(shipId);
    return !ship.playerHasShip(Player.getCurrent());
  }

  public override void doPromo() {
    ShipCarousel.selectedShipOverride = shipId;
    ChangeSceneButton.changeScene("ShipsMenu");
  }

  public override string getTrackingId() {
    return shipId;
  }

}

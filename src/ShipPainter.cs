/*
 * Resolves a player's chosen primary and secondary ship colors and broadcasts them to every
 * ColoredComponent under a GameObject; a color with id default falls back to the ship's own
 * default.
 */
using UnityEngine;

//helper functions for painting spaceships (moved into a single place to make
//painting menus easier)
public class ShipPainter  {
  
  public static void paintPrimary(Player player, Spaceship ship, GameObject
                                  gameObject) {
    // DontRequireReceiver lets the broadcast pass without error when nothing handles ColorPrimary.
    gameObject.BroadcastMessage("ColorPrimary", getPrimaryColor(player, ship), SendMessageOptions.DontRequireReceiver);

  }

  public static void paintSecondary(Player player, Spaceship ship, GameObject
                                    gameObject) {
    gameObject.BroadcastMessage("ColorSecondary", getSecondaryColor(player, ship), SendMessageOptions.DontRequireReceiver);
  }

  public static Color getPrimaryColor(Player player, Spaceship ship) {
    ShipColor sc = ShipColor.get(ship.getPrimaryColor(player));
    Color c = sc.toColor();
    // The default entry's own color is replaced by the ship-specific default.
    if (sc.id == "default") {
      c = ship.getDefaultPrimaryColor();
    }
    return c;
  }

  public static Color getSecondaryColor(Player player, Spaceship ship) {
    ShipColor sc = ShipColor.get(ship.getSecondaryColor(player));
    Color c = sc.toColor();
    if (sc.id == "default") {
      c = ship.getDefaultSecondaryColor();
    }
    return c;
  }
}

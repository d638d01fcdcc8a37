using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The run stats that a ship's upgradable stats give.
/// </summary>
public class ShipStat {

	/// <summary>
	/// Adds the selected ship's total in that stat (base plus upgrade level) under its stat name:
	/// Hull gives hull, Cargo gives cargoCapacity, Damage gives damage.
	/// </summary>
	public static void addPlayerStats(Player player, Spaceship.StatType type, Dictionary<string, float> stats) {
		Spaceship ship = Spaceship.getPlayerCurrentShip(player);
		string name = "hull";
		if (type == Spaceship.StatType.Cargo) {
			name = "cargoCapacity";
		} else if (type == Spaceship.StatType.Damage) {
			name = "damage";
		}
		stats[name] = DataUtils.getStat(name, stats) + ship.playerStatTotal(player, type);
	}
}

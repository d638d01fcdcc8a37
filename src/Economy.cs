using UnityEngine;

/// <summary>
/// Every change to the player's credits and premium currency goes through here and is tracked.
/// </summary>
public class Economy {

	public static void addCredits(Player player, int amount, string source, string package) {
		player.setCredits(player.getCredits() + amount);
		Track.instance.addCoins(amount, source, package);
	}

	public static void addPremium(Player player, int amount, string source, string package) {
		player.setPremium(player.getPremium() + amount);
		Track.instance.addPremium(amount, source, package);
	}

	/// <summary>
	/// Nothing is spent, and false returned, when the player has too little.
	/// </summary>
	public static bool spendCredits(Player player, int amount, string type, string purchase) {
		bool res = player.getCredits() >= amount;
		if (res) {
			player.setCredits(player.getCredits() - amount);
			Track.instance.spendCoins(amount, type, purchase);
		}
		return res;
	}

	public static bool spendPremium(Player player, int amount, string type, string purchase) {
		bool res = checkPremium(player, amount);
		if (res) {
			player.setPremium(player.getPremium() - amount);
			Track.instance.spendPremium(amount, type, purchase);
		}
		return res;
	}

	public static bool checkPremium(Player player, int amount) {
		return player.getPremium() >= amount;
	}

	/// <summary>
	/// Short of credits, the impulse-buy dialog offers more and false is returned.
	/// </summary>
	public static bool impulseCheckCredits(Player player, int amount) {
		bool res = player.getCredits() >= amount;
		if (!res) {
			GenericDialog.show(Object.Instantiate(PrefabDefines.instance.impulseBuyDialog) as GenericDialog);
		}
		return res;
	}
}

/*
 * Holds a bundle of rewards read from a JSON object and applies it to a Player. parseJSON records
 * each reward kind it finds in a list and stores the amounts and id lists alongside. doRewards
 * then walks that list in the same order, paying out through Economy, player unlocks or grant
 * calls. The two doublers are kept as player unlocks, which the static multiplier methods read
 * back as 2 or 1.
 */
using System.Collections.Generic;
using UnityEngine;

public class Reward
{
	public enum Type
	{
		none, xpDoubler, creditDoubler, premium, credits, ships, galaxies,
		colors
	};

	private const string PREFIX = "reward_";
	private const string CREDIT_DOUBLER = "coinDoubler";
	private const string XP_DOUBLER = "xpDoubler";
	private List<Reward.Type> rewards;
	private int credits;
	private int premium;
	private List<string> ships;
	private List<string> galaxies;

	public Reward()
	{
		rewards = new List<Type>();
		ships = new List<string>();
		galaxies = new List<string>();
	}

	/// <summary>
	/// Kinds are added in a fixed order: credits, premium, creditDoubler, xpDoubler, ships,
	/// galaxies, colors. Calling it again on the same instance adds them again, so doRewards would
	/// apply them twice.
	/// </summary>
	public void parseJSON(JSONObject obj)
	{
		if (obj.HasField("credits"))
		{
			credits = JSONUtils.getInt(obj, "credits", 0);
			rewards.Add(Type.credits);
		}
		if (obj.HasField("premium"))
		{
			premium = JSONUtils.getInt(obj, "premium", 0);
			rewards.Add(Type.premium);
		}
		// The JSON key is creditDoubler, but the unlock it grants is stored under the prefix plus
		// coinDoubler.
		if (obj.HasField("creditDoubler"))
		{
			rewards.Add(Type.creditDoubler);
		}
		if (obj.HasField(XP_DOUBLER))
		{
			rewards.Add(Type.xpDoubler);
		}
		if (obj.HasField("ships"))
		{
			ships = new List<string>(JSONUtils.getStringArray(obj, "ships", string.Empty));
			rewards.Add(Type.ships);
		}
		if (obj.HasField("galaxies"))
		{
			galaxies = new List<string>(JSONUtils.getStringArray(obj, "galaxies", string.Empty));
			rewards.Add(Type.galaxies);
		}

		if (obj.HasField("colors"))
		{
			rewards.Add(Type.colors);
		}
	}

	public bool hasReward(Type type)
	{
		return rewards.Contains(type);
	}

	/// <summary>
	/// True only when exactly one kind was parsed and it is this one.
	/// </summary>
	public bool onlyReward(Type type)
	{
		return rewards.Count == 1 && hasReward(type);
	}

	public void doRewards(Player player, System.String source, System.String package)
	{
		foreach (Type type in rewards)
		{
			doReward(player, type, source, package);
		}
	}

	/// <summary>
	/// Kinds without an amount report 1 if present and 0 otherwise; a ships reward gives 1 however
	/// many ids it lists.
	/// </summary>
	public int getAmount(Type type)
	{
		int amt = 0;
		switch(type)
		{
		case Type.credits: amt = credits; break;
		case Type.premium: amt = premium; break;
		default: amt = hasReward(type) ? 1 : 0;break;
		}
		return amt;

	}

	private void doReward(Player player, Type type, System.String source, System.String package)
	{
		switch (type)
		{
		case Type.credits:
			Economy.addCredits(player, credits, source, package);
			break;
		case Type.premium:
			Economy.addPremium(player, premium, source, package);
			break;
		case Type.creditDoubler:
			player.setUnlock(PREFIX + CREDIT_DOUBLER, true);
			break;
		case Type.xpDoubler:
			player.setUnlock(PREFIX + XP_DOUBLER, true);
		  break;
		case Type.ships:
			// Each ship is granted and then selected in turn, so the last id in the list ends up
			// selected; galaxies below work the same way for the current zone.
			foreach (string shipId in ships)
			{
				Spaceship ship = Spaceship.get(shipId);
				ship.playerGrantShip(player);
				player.setSelectedShip(ship.id);
			}
			break;
		case Type.galaxies:
			foreach (string gId in galaxies)
			{
				Backdrop galaxy = Backdrop.get(gId);
				galaxy.playerGrantBackrop(player);
				player.setCurrentZone(galaxy.id);
			}
			break;
		case Type.colors:
			ShipColor.playerUnlockAll(player);
			break;
		}
	}

	/// <summary>
	/// 2.0 once a creditDoubler reward has been applied to this player, otherwise 1.0.
	/// </summary>
	public static float getPremiumCreditMultiplier(Player player)
	{
		return player.checkUnlock(PREFIX + CREDIT_DOUBLER) ? 2.0f : 1.0f;
	}

	public static float getPremiumXPMultiplier( Player player)
	{
		return player.checkUnlock(PREFIX + XP_DOUBLER) ? 2.0f : 1.0f;
	}
}

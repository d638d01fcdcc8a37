/*
 * Holds all per-run state as statics: ship stats, live health, energy and shields, powerups,
 * score, coins, counters and continue pricing. reset builds everything from the current player's
 * ship, crew and upgrades, and it must run before the other members, because it creates the
 * dictionaries. Gameplay then changes the values through the helpers, and tickPowerups counts the
 * timers down. Jobs and the results screen read score, coins and counters back.
 */
using UnityEngine;
using System.Collections.Generic;

public class GameState
{

    /*========== Configuration ==========*/

    // Number of free continues granted per game
    public const int FREE_CONTINUE_LIMIT = 1;

    // Fixed

    // Ship based
    public static float maxHealth,
        maxEnergy,
        damage,
        maxCargo,
        cargoValue,
        shieldRechageRate,
        shieldDelay,
        weaponCooldown,
        weaponRechargeRate;
    /// <summary>
    /// Subtracted from continueCost in getContinueCost.
    /// </summary>
    public static int continueDiscount; 
    public static float critChance;

    // Crazy Stuff
    public static float speed = 10f;
    public static float speedBoost; // incurred cost
    public static float maxShields; // 0 or 1

    // Equipment
    public static string[] activeCrew; // at most one Crew per slot

    // Variable

    // Live stats
    public static float health;
    public static float shieldCharge; // fraction that depletes
    public static float energy;
    public static bool boostEnabled;
    public static bool alive = true;
    public static bool preflight = true;

    // Temporary bonuses from powerups and continue
    public static Dictionary<string, float> powerups;
    /// <summary>
    /// Remaining seconds for each bonus type. Entries stay after expiring and just sit at zero or
    /// below.
    /// </summary>
    public static Dictionary<Powerup.Type, float> bonus;
    public static float shieldRegenBonus;
    public static float bonusDamageAmout;
    public static float bonusScoreMuliplier;

    // Flight
    public static string tutorial;
    public static string backdrop = string.Empty;
    public static int sector;
    public static float distance; 
    /// <summary>
    /// Stored as floats but exposed through getScore and getCoins as truncated ints.
    /// </summary>
    private static float score;
    private static float coins ;
    public static float scoreMultiplier;
    /// <summary>
    /// Keys that are missing read as zero through getCounter.
    /// </summary>
    public static Dictionary<CounterJob.Type, int> counters;

    // Continue   
    public static int continueCost;
    /// <summary>
    /// Starts at 1 and is put into the premium spend's label, so each paid continue in a run gets a
    /// distinct label.
    /// </summary>
    public static int continueNumber;
    /// <summary>
    /// Both are zeroed on reset. A free continue needs available above 0 and used below
    /// FREE_CONTINUE_LIMIT.
    /// </summary>
    public static int freeContinuesUsed, freeContinuesAvailable;

    // Tutorials
    public static bool tutorialComplete;

    // Reset for a new game
    public static void reset()
    {
        Debug.Log("Resetting Game State");

        // Player data that needs to be sent with the game data
        Player player = Player.getCurrent();
        string shipName = player.getSelectedShip();
        Spaceship spaceship = Spaceship.get(shipName);

        // Generate a stats dictionary
        Dictionary<string, float> stats = new Dictionary<string, float>();
        // Collects the stats into one dictionary keyed by stat name, then adds fleet bonuses on
        // top.
        ShipStat.addPlayerStats(player, Spaceship.StatType.Cargo, stats);
        ShipStat.addPlayerStats(player, Spaceship.StatType.Hull, stats);
        ShipStat.addPlayerStats(player, Spaceship.StatType.Damage, stats);
        Spaceship.addFleetBonus(player, stats);

        // Debug print
        DebugUtils.printStats("Using Stats:", stats);

        // Each stat is a base constant plus the player's bonus. For example, baseHull 100 plus a
        // hull stat of 25 gives maxHealth 125.
        maxHealth = Constants.getFloat("baseHull") + DataUtils.getStat("hull", stats);
        maxEnergy = Constants.getFloat("baseEnergy") + DataUtils.getStat("energy", stats);
        damage = Constants.getFloat("baseDamage") + DataUtils.getStat("damage", stats);
        maxCargo = Constants.getFloat("baseCargoCapacity") + DataUtils.getStat("cargoCapacity", stats);
        cargoValue = Constants.getFloat("baseCargoValue") + DataUtils.getStat("cargoValue", stats);
        shieldRechageRate = Constants.getFloat("baseShieldRecharge") + DataUtils.getStat("shieldRecharge", stats);
        // Delay and cooldown bonuses are subtracted, so a larger stat makes shields recover and
        // weapons fire sooner.
        shieldDelay = Constants.getFloat("baseShieldDelay") - DataUtils.getStat("shieldDelay", stats);
        weaponCooldown = Constants.getFloat("baseWeaponCooldown") - DataUtils.getStat("weaponCooldown", stats);
        weaponRechargeRate = 1 + DataUtils.getStat("weaponRechargeRate", stats);
        // The int cast truncates toward zero, so 2.7 becomes 2.
        continueDiscount = (int)DataUtils.getStat("continueDiscount", stats);
        critChance = DataUtils.getStat("critChance", stats);

        Debug.Log("Ship stats:\n" +
            "Hull: " + maxHealth + "\n" +
            "ShiledRecharge: " + shieldRechageRate + "\n" +
            "Damage: " + damage + "\n" +
            "Energy: " + energy + "\n" +
            "CargoStorage: " + maxCargo + "\n" +
            "CargoValue: " + cargoValue);

        // Shields exist only after the shields tutorial. maxShields is 0 or 1, and shieldCharge is
        // a fraction of it.
        maxShields = Tutorials.tutorialComplete(player, Tutorials.Hook.shields) ? 1.0f : 0.0f;

        bonusDamageAmout = Powerup.get(Powerup.getIdForBonus(Powerup.Type.ExtraDamage)).amount;
        shieldRegenBonus = Powerup.get(Powerup.getIdForBonus(Powerup.Type.ShieldRecharge)).amount;

        // Live values start full at the computed maxima.
        health = maxHealth;
        energy = maxEnergy;
        shieldCharge = maxShields;
        boostEnabled = false;

        distance = 0;
        sector = -1;
        score = 0;
        coins = 0;

        // New dictionaries drop every powerup, bonus and counter from the previous run.
        powerups = new Dictionary<string, float>();
        bonus = new Dictionary<Powerup.Type, float>();
        counters = new Dictionary<CounterJob.Type, int>();

        // continueCost doubles after each paid continue in doContinue.
        continueCost = Constants.getInt("continueCost");
        continueNumber = 1;
        freeContinuesUsed = 0;
        freeContinuesAvailable = 0;

        activeCrew = player.getCrew(spaceship.crew);

        backdrop = player.getCurrentZone();
        Multiplier sm = Multiplier.playerGetMultiplier(player, Multiplier.Type.Score);
        scoreMultiplier = sm.amount;
        bonusScoreMuliplier = Powerup.get(Powerup.getIdForBonus(Powerup.Type.Score)).amount;

        // Replaces the field's initial 10 for each new run.
        speed = 14f;
        speedBoost = 0;

        tutorial = player.nextTutorial();
        alive = true;
        preflight = true;
        tutorialComplete = false;
    }

    // Regenerates amt units of energy.
    public static void regenEnergy(float amt)
    {
        if (amt > 0)
        {
            // MoveTowards clamps at maxEnergy. For example, energy 8, max 10 and amt 5 gives 10.
            // Zero or negative amounts are ignored.
            energy = Mathf.MoveTowards(energy, maxEnergy, amt);
        }
    }

    // Spends amt units of energy
    public static void spendEnergy(float amt)
    {
        if (amt > 0)
        {
            // Clamps at zero, so energy 3 minus 5 gives 0.
            energy = Mathf.MoveTowards(energy, 0, amt);
        }
    }

    // Adds a powerup type to the dictionary
    public static void startPowerup(string type, float length)
    {
        // Overwrites any remaining time, so starting a powerup again resets it rather than
        // extending it. For example, 3 s left and a length of 10 gives 10.
        powerups[type] = length;
    }

    // Adds a bonus effect from an item
    public static void startBonus(Powerup.Type type, float length)
    {
        // Shield recharge refills shields at once and extra damage refills energy at once, besides
        // recording the timer.
        if (type == Powerup.Type.ShieldRecharge)
        {
            GameState.shieldCharge = GameState.maxShields;
        }
        if (type == Powerup.Type.ExtraDamage)
        {
            GameState.energy = GameState.maxEnergy;
        }
        bonus[type] = length;
    }

    // Checks status of powerup
    public static bool isPowerupActive(string type)
    {
        // Expired timers stay in the dictionary at zero or below, so the value must also be
        // positive.
        return (powerups.ContainsKey(type) && powerups[type] > 0.0f);
    }
    public static bool isBonusActive(Powerup.Type type)
    {
        return (bonus.ContainsKey(type) && bonus[type] > 0.0f);
    }

    // Updates the time remaining for all powerups
    public static void tickPowerups(float time)
    {
        // Keys are copied first because assigning a dictionary entry while enumerating its Keys
        // invalidates the enumerator.
        List<string> keys = new List<string>(powerups.Keys);
        foreach (string key in keys)
        {
            // Only positive timers tick, so an expired value passes zero by at most one step. For
            // example, 0.01 minus 0.016 gives -0.006.
            if (powerups[key] > 0.0f)
            {
                powerups[key] -= time;
            }
        }

        List<Powerup.Type> bonusKeys = new List<Powerup.Type>(bonus.Keys);
        foreach (Powerup.Type key in bonusKeys)
        {
            if (bonus[key] > 0.0f)
            {
                bonus[key] -= time;
            }
        }
    }
    // Gets the time remaining for an object

    public static float getPowerupRemaining(string type)
    {
        // Can return a negative value after expiry, since timers stop only once they are at or
        // below zero.
        return powerups.ContainsKey(type) ? powerups[type] : 0.0f;
    }

    // Returns the players current coins
    public static int getCoins()
    {
        return (int)coins;
    }

    public static int getCoinsMultiplied()
    {
        Player player = Player.getCurrent();

        Multiplier cm = Multiplier.playerGetMultiplier(player, Multiplier.Type.Credits);
        float multiplier = cm.amount;
        // Rounds up. For example, a multiplier of 1.5 on 7 coins gives 10.5, reported as 11.
        return Mathf.CeilToInt(multiplier * coins);
    }

    public static int getCoinsFinal()
    {
        int multiplied = getCoinsMultiplied();
        Player player = Player.getCurrent();

        float premium = Reward.getPremiumCreditMultiplier(player);
        // Applies the premium multiplier to the already rounded multiplied coins, then rounds up
        // again.
        return Mathf.CeilToInt(premium * multiplied);
    }

    // Returns the score as an int
    public static int getScore()
    {
        return (int)score;
    }

    // Adds credits for missions
    public static void addCoins(int amt)
    {
        coins += amt;
    }

    // Adds points to score after multiplying
    public static void addScore(int amt)
    {
        // The multiplier is applied and truncated on each addition. For example, 7 points at 1.5
        // adds 10.
        score += applyScoreMultiplier(amt);
    }

    public static int applyScoreMultiplier(int amt)
    {
        float mul = getScoreMultiplier();
        return (int)(mul * amt);
    }

    public static float getScoreMultiplier()
    {
        float mul = scoreMultiplier;
        if (isBonusActive(Powerup.Type.Score))
        {
            // The score bonus doubles the player's multiplier, so 1.5 becomes 3.
            mul *= 2;
        }

        return mul;
    }

    // Player spends coins to continue, returns false if player could not afford
    public static bool doContinue()
    {
        bool success = false;
        // Both the check and the spend use the price from before doubling.
        if (Economy.checkPremium(Player.getCurrent(), getContinueCost()) &&
            Economy.spendPremium(Player.getCurrent(), getContinueCost(), "continue", "continue_" + continueNumber))
        {
            // Doubles only after a successful spend. With base 10 and discount 2, the first
            // continue costs 8 and the second costs 18.
            continueCost *= 2;
            continueGame();
            success = true;
        }
        return success;
    }

    // Free continue using continues.
    public static bool doFreeContinue()
    {
        bool success = false;
        if (freeContinuesUsed < FREE_CONTINUE_LIMIT && freeContinuesAvailable > 0)
        {
            freeContinuesAvailable --;
            freeContinuesUsed ++;
            continueGame();
            success = true;
        }
        return success;
    }

    // Returns whether the game can be continued for free.
    public static bool canFreeContinue()
    {
        return freeContinuesUsed < FREE_CONTINUE_LIMIT && freeContinuesAvailable > 0;
    }

    /// <summary>
    /// Refills health, energy and shields and raises continueNumber. It then grants the configured
    /// continue powerup both as a powerup timer and as a bonus of its type.
    /// </summary>
    private static void continueGame()
    {
        health = maxHealth;
        energy = maxEnergy;
        continueNumber++;
        shieldCharge = maxShields;
        alive = true;

        float powerupLength = Constants.getFloat("continuePowerupLength");
        string key = Constants.getString("continuePowerup");
        Powerup p = Powerup.get(key);
        startPowerup(key, powerupLength);
        // startBonus may also refill shields or energy, depending on the powerup's type.
        startBonus(p.type, powerupLength);
    }

    // Returns how much money the player would lose
    public static int getContinueCost()
    {
        // Never below 1, so a cost of 4 with a discount of 6 gives 1.
        return Mathf.Max(continueCost - continueDiscount, 1);
    }

    // Used to track the number of objects destoryed
    public static int getCounter(CounterJob.Type key)
    {
        return counters.ContainsKey(key) ? counters[key] : 0;
    }

    public static void addToCounter(CounterJob.Type key, int amt = 1)
    {
        // The none type is never recorded.
        if (key != CounterJob.Type.none)
        {
            counters[key] = getCounter(key) + amt;
        }
    }

    // Integer division
    public static int getGalaxyNum()
    {
        // Each galaxy spans three sectors: sectors 0 to 2 give 1 and sectors 3 to 5 give 2. The
        // reset value -1 also gives 1, because -1/3 truncates to 0.
        return GameState.sector / 3 + 1;
    }
}

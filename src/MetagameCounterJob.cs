using UnityEngine;

/// <summary>
/// Job tied to shop and menu actions rather than flights, so its in-game progress is always zero.
/// Credit is given when the action type matches through shouldCreditJob. Some types auto-complete
/// once nothing is left to do.
/// </summary>
public class MetagameCounterJob : IJob {

    public enum Type
    {
        none,
        upgrade_ship,
        upgrade_powerup,
        levelup_crew,
        buy_ship,
        buy_paint,
        use_paint,
        use_paint_primary,
        use_paint_secondary,
    }

    private MetagameCounterJob.Type counterType;
    public MetagameCounterJob(MetagameCounterJob.Type type)
    {
        counterType = type;
    }

    public float getGameProgress()
    {
        return 0.0f;
    }

    public string getTypeString()
    {
        return counterType.ToString();
    }

    /// <summary>
    /// Exact name match over every value; unknown strings give none.
    /// </summary>
    public static MetagameCounterJob.Type stringToType(string str)
    {
        Type type = Type.none;
        foreach (Type t in System.Enum.GetValues(typeof(Type)))
        {
            if (str == t.ToString())
            {
                type = t;
            }
        }
        return type;
    }

    /// <summary>
    /// Logs both types on every check.
    /// </summary>
    public bool shouldCreditJob(MetagameCounterJob.Type t)
    {
        Debug.Log(t + " == " + counterType);
        return t == counterType;
    }

    /// <summary>
    /// Only the four listed types can auto-complete, each once every matching item is bought, maxed
    /// or upgraded. All other types return false.
    /// </summary>
    public bool canAutoComplete()
    {
    	bool auto = false;
    	switch(counterType){
    		case Type.buy_ship:
            auto = Spaceship.allPurchased(Player.getCurrent());
    		break;	
    		case Type.levelup_crew:
            auto = CrewMember.allMaxLevel(Player.getCurrent());
    		break;	
    		case Type.upgrade_powerup:
            auto = Powerup.allMaxLevel(Player.getCurrent());
    		break;	
    		case Type.upgrade_ship:
            auto = Spaceship.allUpgraded(Player.getCurrent());
    		break;	
		}
        return auto;
    }

}

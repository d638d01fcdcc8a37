/*
 * Job that measures in-flight progress by reading one counter from GameState. Each Type value
 * names a counter that gameplay raises through GameState.addToCounter.
 */
using UnityEngine;

public class CounterJob : IJob {

    public enum Type
    {
        none,
        destroy_ships,
        destroy_asteroids,
        destroy_mines,
        destroy_turrets,
        deliver_cargo,
        use_continue,
    }

    private CounterJob.Type counterType;
    public CounterJob(CounterJob.Type type)
    {
        counterType = type;
    }

    public float getGameProgress()
    {
        return GameState.getCounter(counterType);
    }

    public string getTypeString()
    {
        return counterType.ToString();
    }

    /// <summary>
    /// Compares the string against every enum value's name, exactly and case-sensitively. For
    /// example, "destroy_mines" gives destroy_mines, while "Destroy_Mines" or null gives none.
    /// </summary>
    public static CounterJob.Type stringToType(string str)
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

    public bool canAutoComplete()
    {
        return false;
    }

}

using UnityEngine;


/* A Data Model for special reward, usually handed out for
 * not in mission completions
 */
public class SpecialReward : GameData {

	/// <summary>
	/// Type key under which reward entries are registered and looked up in GameData.
	/// </summary>
	public const string TYPE = "reward";
    public const string FILE = "reward";
    public const string DEFAULT = "default";

	public Reward reward;

    // Called to construct a new object from JSON
	public SpecialReward (string id, JSONObject obj) : base(id, obj){
		reward = new Reward();
        // Expects a "reward" field in the JSON entry; its contents are parsed by Reward.
        reward.parseJSON(obj["reward"]);

	}

    // Used to get Reward by set
    public static SpecialReward get(string key)
    {
        // Returns null when the key is missing or the entry is not a SpecialReward.
        return GameData.getData(TYPE, key) as SpecialReward;
    }

    // Used to get all set names
    public static string[] getAllKeys()
    {
        return GameData.getKeys(TYPE);
    }
}

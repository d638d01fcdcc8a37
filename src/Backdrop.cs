using UnityEngine;

/// <summary>
/// A zone's backdrop; the player's current zone is a backdrop id.
/// </summary>
public class Backdrop : GameData {
	public const string TYPE = "backdrop";
	public const string FILE = "backdrop";

	private const string UNLOCK_PREFIX = "unlock_backdrop_";

	public int zoneNumber;

	public Backdrop(string id, JSONObject obj) : base(id, obj) {
		zoneNumber = JSONUtils.getInt(obj, "zoneNumber", 0);
	}

	public void playerGrantBackrop(Player player) {
		player.setUnlock(UNLOCK_PREFIX + id, true);
	}

	public static Backdrop get(string key) {
		return GameData.getData(TYPE, key) as Backdrop;
	}
}

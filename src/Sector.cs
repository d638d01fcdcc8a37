/*
 * Describes a sector read from JSON. After loading, postParse indexes every sector by its
 * sectorNumber so that get(int) can map any requested number onto a defined sector. postParse must
 * run after all sectors are parsed and before get is called.
 */
using UnityEngine;
using System.Collections.Generic;

public class Sector : GameData {
	public const string TYPE = "sector";
	public const string FILE = "sector";

	public int baseSpeed;
	public int sectorNumber;
	public float length;
	public string forceMission;
	public string background;
	public int zone;
	
	public Sector(string id, JSONObject obj) : base(id, obj) {
		baseSpeed = JSONUtils.getInt(obj, "baseSpeed", 0);
		sectorNumber = JSONUtils.getInt(obj, "sectorNumber", 0);
		length = JSONUtils.getFloat(obj, "length", 650.0f);
		forceMission = JSONUtils.getString(obj, "forceMission", string.Empty);
		background = JSONUtils.getString(obj, "background", string.Empty);
		zone = JSONUtils.getInt(obj, "zone", 1);
	}
	static int lowestSector = int.MaxValue;
	/// <summary>
	/// Records the lowest and highest sector numbers seen. A later sector with a duplicate number
	/// replaces the earlier one in the index.
	/// </summary>
	public static void postParse() {
		sectorByInt = new Dictionary<int, Sector>();
		string[] keys = GameData.getKeys( TYPE );
		foreach( var k in keys ) {
			var s = (Sector)GameData.getData( TYPE, k );
			sectorByInt[s.sectorNumber] = s;
			lowestSector = Mathf.Min ( s.sectorNumber, lowestSector );
			highestSector = Mathf.Max ( s.sectorNumber, highestSector );
		}
	}
	private static Dictionary<int, Sector> sectorByInt;
	private static int highestSector;

	public static Sector get( int secNum ) {
		// Numbers above the highest defined sector step back by 3 until they fit: with
		// highestSector 10, a request for 14 becomes 11 and then 8.
		while( secNum > highestSector ) {
			secNum -= 3;
		}
		secNum = Mathf.Clamp ( secNum, lowestSector, highestSector );
		return sectorByInt[secNum];
	}
}

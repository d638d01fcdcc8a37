using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The ship's hold: crates picked up wait in it, out of the world, until the flight ends and they
/// are sold.
/// </summary>
public class CargoHolder : MonoBehaviour {
	
	private static CargoHolder instance;
	
	private List<CargoCrate> crates = new List<CargoCrate>();
	
	void Awake() {
		instance = this;
	}
	
	// Takes the crate while the hold has room for it.
	public static bool add(CargoCrate crate) {
		bool added = instance != null && instance.crates.Count < GameState.maxCargo;
		if(added) {
			instance.crates.Add(crate);
			crate.transform.parent = instance.transform;
			crate.gameObject.SetActive(false);
		}
		return added;
	}
	
	/// <summary>
	/// Each crate is paid to the player, shown by its sell effect and counted as delivered, then goes
	/// back to its pool.
	/// </summary>
	public static void sell() {
		foreach(CargoCrate crate in instance.crates) {
			crate.awardPlayer();
			GameState.addToCounter(CounterJob.Type.deliver_cargo, 1);
			
			if(crate.sellEffect != null) {
				CargoSellEffect effect = Instantiate(crate.sellEffect) as CargoSellEffect;
				effect.transform.position = instance.transform.position;
				// Set before the effect's Start, which fills it with that much content.
				effect.contentAmount = crate.getValue();
			}
			
			ObjectPool.Destroy(crate.gameObject);
		}
		instance.crates.Clear();
	}
}

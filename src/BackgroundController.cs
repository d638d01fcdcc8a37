using UnityEngine;

/// <summary>
/// Chooses the backdrop (a zone) that the run is flown in, and swaps it when the player's zone
/// changes during the run, as when a zone is bought in the store.
/// </summary>
public class BackgroundController : MonoBehaviour {
	
	public MasterPath path;
	
	/// <summary>
	/// The player's current zone. The generator's default config takes it too, as it covers the
	/// path no segment does.
	/// </summary>
	public string newBackdrop() {
		string zone = Player.getCurrent().getCurrentZone();
		path.generator.defaultConf.setBackdrop(zone);
		return zone;
	}
	
	/// <summary>
	/// Segments and spawns from now on use the new zone, and everything loaded is recoloured.
	/// </summary>
	public void replaceBackground(string zone) {
		path.setBackground(zone);
		foreach(GeneratorConfig conf in FindObjectsOfType<GeneratorConfig>()) {
			conf.setBackdrop(zone);
		}
		foreach(GameObject target in FindObjectsOfType<GameObject>()) {
			if(target.transform.parent == null) {
				target.BroadcastMessage("ChangeZone", zone, SendMessageOptions.DontRequireReceiver);
			}
		}
	}
}

using UnityEngine;

/// <summary>
/// Opens the ships menu on its painting panel when a paint purchase asked for it.
/// </summary>
public class PaintingAutoSwitcher : MonoBehaviour {
	
	public static bool autoSwitch = false;
	public GameObject paintPanel;
	
	void Start () {
		if(autoSwitch)
		{
			autoSwitch = false;
			paintPanel.SetActive(true);
		}
	}
}

using UnityEngine;

/// <summary>
/// A button of the continue dialog: continues the flight for premium, or for free once a video has
/// been watched.
/// </summary>
public class ContinueButton : MonoBehaviour {
	public ContinueDialog continueDialog;
	public bool free;
	
	void OnClick() {
		bool continued = free ? GameState.doFreeContinue() : GameState.doContinue();
		if(continued) {
			continueDialog.doContinue();
		}
	}
}

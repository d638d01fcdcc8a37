/*
 * Freezes the dialog's countdown before playing the continue video ad.
 */
using UnityEngine;

public class WatchToContinueButton : MonoBehaviour {
	public ContinueDialog continueDialog;
	
	public void OnClick() {
		continueDialog.stopCounting();
		AdManager.instance.showContinueVideo();
	}
}

using UnityEngine;

/// <summary>
/// Asks for a rating; a tap opens the game's store page through the platform client.
/// </summary>
public class RateUsDialog : GenericDialog {
	
	protected override void OnClick()
	{
		GlobalState.platformClient.showRateMe();
		close();
	}
}

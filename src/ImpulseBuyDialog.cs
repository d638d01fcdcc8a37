using UnityEngine;

/// <summary>
/// Offered when the player is short of credits; a tap takes the player to the store.
/// </summary>
public class ImpulseBuyDialog : GenericDialog {
	
	protected override void OnClick()
	{
		close();
		ChangeSceneButton.changeScene("StoreMenu");
	}
}

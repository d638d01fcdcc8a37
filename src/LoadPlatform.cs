using UnityEngine;

/// <summary>
/// Load step that sets the platform client as the secondary leaderboard and the achievements
/// client, then initializes ads, all in one call.
/// </summary>
public class LoadPlatform : LoadTask {
	public LoadPlatform () { }
	public override void process () {
        Debug.Log("GPLAY - start");
        GooglePlayServicesClient client = new GooglePlayServicesClient();
		// Needs GlobalState.leaderboardManager to exist already, as LoadFacebook creates it.
		GlobalState.leaderboardManager.setSecondaryLeaderboard(client);
        GlobalState.cheevos = client;
        GlobalState.platformClient = new GoogleGameClient();
        AdManager.instance.initialize();
        complete = true;
    }
}

/*
 * Load step that sets up the social client and the leaderboard. It completes once the client
 * reports initialized or TIMEOUT seconds have passed, and it creates the leaderboard either way.
 */
using UnityEngine;

public class LoadFacebook : LoadTask {

    private const float TIMEOUT = 20.0f;

    private bool loading;
    private float timeout;

    public LoadFacebook () {}

    public override void process () {
        // The first call also creates the social NPCs, before any client exists.
        if (!loading)
        {
            NPCManager.createSocialNPCs();
        }
        if (!loading)
        {
            // The deadline is in absolute game time, so a step started at 5 s gives up at 25 s.
            timeout = Time.time + TIMEOUT;
            GlobalState.fb = new FBSocialClient();
            GlobalState.fb.initialize();
			loading = true;
		}
       if (GlobalState.fb.isInitialized())
        {
            LeaderboardManager.create();
            GlobalState.leaderboardManager.setData(new FBApp42Leaderboard());
            complete = true;
        }
        else if (timeout < Time.time)
        {
            LeaderboardManager.create();
            GlobalState.leaderboardManager.setData(new FBApp42Leaderboard());
            complete = true;
        }
	}
}

using UnityEngine;

/// <summary>
/// Load step that logs the user in once, optionally resetting them, then waits for the login. On
/// completion it fills jobs, applies the no-ads patch and builds the social user.
/// </summary>
public class LoadUser : LoadTask {

    public static bool resetOnLoad = false;
    public static bool doLogin = true;

	private bool started;

	public LoadUser () { }
	
	public override void process ()
    {
        if (!started)
        {
            if (doLogin)
            {
                Debug.Log("Logging In");
                User.getCurrent().logIn();
                // resetOnLoad has effect only when doLogin is set.
                if (resetOnLoad)
                {
                    Debug.Log("Resetting Player");
                    User.getCurrent().reset();
                }

            }

            started = true;
        }
        
        // With doLogin false, the step completes at once without waiting for a login.
        complete = !doLogin || User.getCurrent().isLoggedIn();

        // Runs on every call where complete is true. LoadManager dequeues the task after such a
        // call, so it normally runs once.
        if (complete){
			// Fill player jobs if trivial is complete.
			Player player = Player.getCurrent();

	        if (Tutorials.isIntroComplete(player))
	        {
	            Job.playerFillJobs(player);
	        }

            // Patch bad database entry dependent on purchases
            if (SaleItem.playerTotalPurchases(player) > 0 && !AdManager.instance.isPurchaseDisabled())
            {
                Debug.Log("Patching player with no ads");
                AdManager.instance.disableAdsForPurchase();
            }

            SocialUser.buildCurrent();
		}
	}
}

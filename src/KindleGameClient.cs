/*
 * Implements INativeClient with a rate-me action that opens the app's store page through
 * Application.OpenURL; scheduleNotif and clearNotifs do nothing.
 */
using UnityEngine;
using System;

public class KindleGameClient: INativeClient
{
    public KindleGameClient() {
    }

	//Opens the rateme URL in the correct store.
	public void showRateMe() {
        string uriForApp = "amzn://apps/android?p=com.LanlaVia.OuterRun";
        Application.OpenURL(uriForApp);
    }
    
    public void scheduleNotif(NotificationTypes type, string msg, DateTime time) {
     
    }

    public void clearNotifs() {

    }
}

/*
 * Android native client that opens the Play Store page for rating and clears notifications;
 * scheduling does nothing.
 */
using System;
using UnityEngine;

public class GoogleGameClient: INativeClient {

	public GoogleGameClient(){
	}

	public void showRateMe(){
		string url = "market://details?id=com.LanlaVia.OuterRun";
		
		Application.OpenURL(url);
	}

	public void scheduleNotif(NotificationTypes type, string msg, DateTime time){
	}

	public void clearNotifs(){
		Debug.Log("android notifs: clearing");
		EtceteraAndroid.cancelAllNotifications();
		EtceteraAndroid.cancelNotification(0);
		EtceteraAndroid.cancelNotification(1);
	}
}

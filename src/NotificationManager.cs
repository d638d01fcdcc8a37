using System;
using UnityEngine;

/// <summary>
/// Keeps the device's reminders in step with the saved player: a daily reward reminder for
/// tomorrow and a reminder to come back after a few days away.
/// </summary>
public class NotificationManager {
	
	private const int RETURN_DAYS = 3;
	
	public static void updateNotifs()
	{
		INativeClient client = GlobalState.platformClient;
		// Saves made before the platform client loads schedule nothing.
		if(client!=null)
		{
			client.clearNotifs();
			client.scheduleNotif(NotificationTypes.DailyReward, Loc.t("notif_daily_reward"), DateTime.Today.AddDays(1));
			client.scheduleNotif(NotificationTypes.Return, Loc.t("notif_return"), DateTime.Now.AddDays(RETURN_DAYS));
		}
	}
}

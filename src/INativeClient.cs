/// <summary>
/// Contract for native features: rate prompt, scheduling typed notifications at a time, clearing
/// them.
/// </summary>
public interface INativeClient 
{
	void showRateMe();
	void scheduleNotif(NotificationTypes type, string msg, System.DateTime time);
	void clearNotifs();
}

public enum NotificationTypes
{
	Return,
	DailyReward
}

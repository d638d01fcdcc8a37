/// <summary>
/// Contract for checking whether achievements can be unlocked, and unlocking one.
/// </summary>
public interface IAchievementsClient
{
	bool canUnlockAchievement();
	void unlockAchievement (Achievement cheevo);
}

/// <summary>
/// Contract for an ad provider: ads, reward videos, availability checks, more-apps.
/// </summary>
public interface IAdNetwork
{
	void showAd ();
	bool adAvailable ();
	void moreApps();
	void showRewardVideo();
	bool rewardVideoAvailable ();
}

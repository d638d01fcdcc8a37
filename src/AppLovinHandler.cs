/*
 * Wraps AppLovin interstitial and rewarded ads behind IAdNetwork. The factory builds a persistent
 * child object, and Start initializes the SDK and preloads both ad types. String events in
 * onAppLovinEventReceived set the readiness flags that adAvailable and rewardVideoAvailable
 * report. Showing an ad clears its flag. An interstitial hide event notifies AdManager and reloads
 * whichever ad type is not ready.
 */
using UnityEngine;

public class AppLovinHandler : MonoBehaviour, IAdNetwork
{
	private bool rewardReady;
	private bool adReady;
    #region SDK KEY

	private static string SDK_KEY = "YOUR_APPLOVIN_SDK_KEY";

    #endregion

	public static AppLovinHandler initAppLovin(GameObject parent)
    {
        GameObject go = new GameObject();
        go.transform.parent = parent.transform;
        go.name = "AppLovin";

        go.AddComponent<AppLovinHandler>();
        GameObject.DontDestroyOnLoad(go);

        // The listener is registered by the object's name, so the name must be set before this
        // call.
        AppLovin.SetUnityAdListener(go.name);
        AppLovin.SetSdkKey(SDK_KEY);

        return go.GetComponent<AppLovinHandler>();
    }

    private void Start()
    {
		AppLovin.InitializeSdk();
		AppLovin.PreloadInterstitial();
		AppLovin.LoadRewardedInterstitial();
    }

    private void Update() {}

    public void showAd()
    {
        AppLovin.ShowInterstitial();
        // The flag stays false until the next LOADEDINTER event sets it again.
        adReady = false;
    }

    public bool adAvailable()
    {
		return adReady;
    }

    public void moreApps()
    {}

    public void showRewardVideo()
    {
        AppLovin.ShowRewardedInterstitial();
		rewardReady = false;
    }

    public bool rewardVideoAvailable()
    {
		return rewardReady;
    }

    private void onAppLovinEventReceived(string msg)
	{
		Debug.Log("AppLovin Message Recieved: " + msg);
		switch (msg)
		{
		case "LOADEDINTER":
			adReady = true;
			break;
		case "LOADEDREWARDED":
			rewardReady = true;
			break;
		case "HIDDENINTER":
			AdManager.instance.onAdHide();
			if(!rewardReady) AppLovin.LoadRewardedInterstitial();
			if(!adReady) AppLovin.PreloadInterstitial();
			break;
		case "REWARDAPPROVED":
			AdManager.instance.creditVideoReward(this);
			break;
		}
	}
}

/*
 * Wraps the Chartboost SDK as an ad network. initChartboost creates a persistent GameObject
 * carrying the handler and subscribes static callbacks. Update staggers setup: the SDK is
 * initialized about three seconds after start, and ads are cached about three seconds after that.
 * The show methods rely on static flags set by the cache callbacks, and finish or failure paths
 * report back through AdManager.instance.onAdHide.
 */
using Prime31;
using UnityEngine;

public class ChartboostHandler : MonoBehaviour,IAdNetwork{

	const string ANDROID_ID = "YOUR_CHARTBOOST_ANDROID_APP_ID";
	const string ANDROID_SIG = "YOUR_CHARTBOOST_ANDROID_APP_SIGNATURE";
	const string IOS_ID = "YOUR_CHARTBOOST_IOS_APP_ID";
	const string IOS_SIG = "YOUR_CHARTBOOST_IOS_APP_SIGNATURE";
	/// <summary>
	/// Seconds between the staged setup steps in Update.
	/// </summary>
	const float STEP_TIME = 3f;

	public static ChartboostHandler initChartboost(GameObject parent){
		GameObject go = new GameObject();
		go.transform.parent = parent.transform;
		go.name = "ChartBoost";
		go.AddComponent<ChartboostHandler>();
		
		DontDestroyOnLoad(go);
		Chartboost.didFinishInterstitialEvent += adComplete;
		Chartboost.didFailToCacheInterstitialEvent += adFail;
		Chartboost.didCacheInterstitialEvent += adLoaded;

		Chartboost.didFailToCacheMoreAppsEvent += appsFail;
		Chartboost.didFinishMoreAppsEvent += appsComplete;
		Chartboost.didCacheMoreAppsEvent += appsCached;

		return(go.GetComponent<ChartboostHandler>());
	}

	/// <summary>
	/// Static, so the flags set by the static callbacks are shared by every instance.
	/// </summary>
	private static bool firstCacheSuccess = false;
	private static bool appsLoaded = false;
	private static bool adLoading = false;

	private int step = 0;
	private float nextStep = STEP_TIME;

	/// <summary>
	/// nextStep counts down each frame. Step 0 initializes the SDK, and step 1 caches an
	/// interstitial and the more-apps page; at about 60 fps each step waits roughly 180 frames.
	/// Once step reaches 2, Update does nothing more.
	/// </summary>
	public void Update(){
		if(nextStep > 0){ nextStep -= Time.deltaTime; }
		if(nextStep < 0 && step < 2){
			Debug.Log("_CB_ Step " + step);
			switch(step){
				case 0:
					Chartboost.init(ANDROID_ID, ANDROID_SIG, IOS_ID, IOS_SIG, true);
				break;
				case 1:	
					Chartboost.cacheInterstitial(CBLocation.Default);
					Chartboost.cacheMoreApps();
				break;
			}
			nextStep = STEP_TIME;
			step++;
		}
	}

	public void showAd(){
		if(adAvailable()){
			Debug.Log("_CB_ Showing a Chartboost Ad");
			Chartboost.showInterstitial(CBLocation.Default);
			// Caches the next interstitial right away so a later showAd can find one.
			Chartboost.cacheInterstitial(CBLocation.Default);
		}else{
			Debug.Log("_CB_ Tried Show Ad, but none cached");
			// Sends the same hide signal a finished ad would, even though nothing was shown.
			AdManager.instance.onAdHide();
		}
	}
	public bool adAvailable(){
		// False until at least one interstitial cache has succeeded, whatever the SDK reports.
		return(firstCacheSuccess && Chartboost.hasCachedInterstitial(CBLocation.Default));
	}

	public void moreApps(){
		if(appsLoaded){
			Chartboost.showMoreApps();
		}else{
			Debug.Log("_CB_ Tried Show More Apps, but none cached");
			AdManager.instance.onAdHide();
		}
	}

	public void showRewardVideo(){
		//unsupported
	}

	public bool rewardVideoAvailable(){
		return(false);
	}

	#region Chartboost Events
	public static void adComplete(string state){
		Debug.Log("_CB_ Ad Done Ad");
		AdManager.instance.onAdHide();
	}

	/// <summary>
	/// A cache failure is reported to AdManager as the ad closing.
	/// </summary>
	public static void adFail(CBLocation location){
		Debug.Log("_CB_ Ad Cache Fail");
		AdManager.instance.onAdHide();
	}

	public static void adLoaded(CBLocation location){
		adLoading = false;
		firstCacheSuccess = true;
		Debug.Log("_CB_ AD LOAD ");
	}

	public static void appsCached(){
		Debug.Log("_CB_ MoreApps Cache Success");
		appsLoaded = true;
	}

	public static void appsFail(){
		Debug.Log("_CB_ MoreApps Cache Fail");
	}

	public static void appsComplete(string state){
		Debug.Log("_CB_ MoreApps Complete");
		AdManager.instance.onAdHide();
	}

	#endregion
}

// Stand-in for the ad network SDKs (Chartboost with CBLocation, AppLovin, Supersonic with
// SupersonicEvents), as ChartboostHandler, AppLovinHandler and SuperSonicHandler call them. No ads
// exist: each SDK caches, shows and closes its interstitials, more-apps page and rewarded videos at
// once, and answers with the events the handlers listen for on a later frame, as an SDK does.
using System;
using System.Collections.Generic;
using UnityEngine;

public class CBLocation {
	public static readonly CBLocation Default = new CBLocation("Default");
	private string name;
	
	private CBLocation(string name) {
		this.name = name;
	}
	
	public override string ToString() {
		return name;
	}
}

/// <summary>
/// Caches only after init; a cached interstitial is used up by showing it.
/// </summary>
public class Chartboost {
	public static Action<string> didFinishInterstitialEvent;
	public static Action<CBLocation> didFailToCacheInterstitialEvent;
	public static Action<CBLocation> didCacheInterstitialEvent;
	public static Action didFailToCacheMoreAppsEvent;
	public static Action<string> didFinishMoreAppsEvent;
	public static Action didCacheMoreAppsEvent;
	
	private static bool started;
	private static List<CBLocation> cached = new List<CBLocation>();
	
	public static void init(string appId, string appSignature, string iosAppId, string iosAppSignature, bool option) {
		started = true;
	}
	
	public static void cacheInterstitial(CBLocation location) {
		Later.run(() => {
			if(!started) {
				didFailToCacheInterstitialEvent?.Invoke(location);
			} else {
				if(!cached.Contains(location)) {
					cached.Add(location);
				}
				didCacheInterstitialEvent?.Invoke(location);
			}
		});
	}
	
	public static bool hasCachedInterstitial(CBLocation location) {
		return cached.Contains(location);
	}
	
	public static void showInterstitial(CBLocation location) {
		if(cached.Remove(location)) {
			Debug.Log("Chartboost: interstitial shown at " + location);
			Later.run(() => didFinishInterstitialEvent?.Invoke("closed"));
		} else {
			Later.run(() => didFailToCacheInterstitialEvent?.Invoke(location));
		}
	}
	
	public static void cacheMoreApps() {
		Later.run(() => {
			if(started) {
				didCacheMoreAppsEvent?.Invoke();
			} else {
				didFailToCacheMoreAppsEvent?.Invoke();
			}
		});
	}
	
	public static void showMoreApps() {
		Debug.Log("Chartboost: more apps shown");
		Later.run(() => didFinishMoreAppsEvent?.Invoke("closed"));
	}
}

/// <summary>
/// Answers with SendMessage("onAppLovinEventReceived", message) to the object named in
/// SetUnityAdListener. A rewarded video is approved and then hidden like an interstitial.
/// </summary>
public class AppLovin {
	private static string listener;
	private static bool interstitialLoaded;
	private static bool rewardedLoaded;
	
	public static void SetUnityAdListener(string objectName) {
		listener = objectName;
	}
	
	public static void SetSdkKey(string key) {
	}
	
	public static void InitializeSdk() {
	}
	
	public static void PreloadInterstitial() {
		Later.run(() => {
			interstitialLoaded = true;
			send("LOADEDINTER");
		});
	}
	
	public static void LoadRewardedInterstitial() {
		Later.run(() => {
			rewardedLoaded = true;
			send("LOADEDREWARDED");
		});
	}
	
	public static void ShowInterstitial() {
		if(interstitialLoaded) {
			interstitialLoaded = false;
			Debug.Log("AppLovin: interstitial shown");
			Later.run(() => send("HIDDENINTER"));
		}
	}
	
	public static void ShowRewardedInterstitial() {
		if(rewardedLoaded) {
			rewardedLoaded = false;
			Debug.Log("AppLovin: rewarded video shown");
			Later.run(() => {
				send("REWARDAPPROVED");
				send("HIDDENINTER");
			});
		}
	}
	
	private static void send(string message) {
		foreach(GameObject go in (GameObject[])UnityEngine.Object.FindObjectsOfType(typeof(GameObject))) {
			if(go.name == listener) {
				go.SendMessage("onAppLovinEventReceived", message);
				return;
			}
		}
	}
}

/// <summary>
/// The SDK's event receiver; Supersonic raises these.
/// </summary>
public class SupersonicEvents : MonoBehaviour {
	public static Action onISInitSuccessEvent;
	public static Action<string> onISInitFailEvent;
	public static Action onISLoadedEvent;
	public static Action<string> onISLoadedFailEvent;
	public static Action<Dictionary<string, object>> onRVInitSuccessEvent;
	public static Action<string> onRVInitFailEvent;
	public static Action onRVNoMoreOffersEvent;
	public static Action<int> onRVAdCreditedEvent;
	public static Action<string> onRVShowFailEvent;
	public static Action onRVWillOpenEvent;
	public static Action onRVDidCloseEvent;
}

/// <summary>
/// Interstitials need initInterstitial and then loadInterstitial, and one load is used up by showing
/// it; rewarded videos need initRewardedVideo and each one shown credits one reward.
/// </summary>
public class Supersonic {
	private static bool interstitialStarted;
	private static bool interstitialLoaded;
	private static bool videoStarted;
	
	public static void init() {
	}
	
	public static void initInterstitial(string appKey, string userId) {
		interstitialStarted = true;
		Later.run(() => SupersonicEvents.onISInitSuccessEvent?.Invoke());
	}
	
	public static void initRewardedVideo(string appKey, string userId) {
		videoStarted = true;
		Later.run(() => SupersonicEvents.onRVInitSuccessEvent?.Invoke(new Dictionary<string, object>()));
	}
	
	public static void loadInterstitial() {
		Later.run(() => {
			if(interstitialStarted) {
				interstitialLoaded = true;
				SupersonicEvents.onISLoadedEvent?.Invoke();
			} else {
				SupersonicEvents.onISLoadedFailEvent?.Invoke("not initialized");
			}
		});
	}
	
	public static void showInterstitial() {
		if(interstitialLoaded) {
			interstitialLoaded = false;
			Debug.Log("Supersonic: interstitial shown");
		}
	}
	
	public static void showRewardedVideo() {
		Later.run(() => {
			if(videoStarted) {
				Debug.Log("Supersonic: rewarded video shown");
				SupersonicEvents.onRVWillOpenEvent?.Invoke();
				SupersonicEvents.onRVAdCreditedEvent?.Invoke(1);
				SupersonicEvents.onRVDidCloseEvent?.Invoke();
			} else {
				SupersonicEvents.onRVShowFailEvent?.Invoke("not initialized");
			}
		});
	}
}

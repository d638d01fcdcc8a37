/*
 * Wraps the Supersonic SDK as an IAdNetwork for interstitials and rewarded videos. initSuperSonic
 * builds a persistent child object that carries SupersonicEvents and this handler, and Start
 * subscribes to the SDK events before initializing both ad types with one key and the device id.
 * Two flags track readiness: adReady turns true when an interstitial loads, and rewardReady when
 * rewarded video initializes or closes. Each show call clears its flag and notifies AdManager, and
 * rewarded credits are forwarded to AdManager.
 */
using UnityEngine;
using System.Collections.Generic;

public class SuperSonicHandler : MonoBehaviour, IAdNetwork
{
	private const string APP_KEY = "YOUR_SUPERSONIC_APP_KEY";

	private bool rewardReady = false;
	private bool adReady = false;

    void Start () {
		// The handlers are subscribed before the init calls below, so callbacks raised during init
		// reach them.
		SupersonicEvents.onISInitSuccessEvent += ISInitSuccess;
		SupersonicEvents.onISInitFailEvent += ISInitFail;
		SupersonicEvents.onISLoadedEvent += ISLoaded;
		SupersonicEvents.onISLoadedFailEvent += ISLoadedFail;

		SupersonicEvents.onRVInitSuccessEvent += RVInitSuccess;
		SupersonicEvents.onRVInitFailEvent += RVInitFail;
		SupersonicEvents.onRVNoMoreOffersEvent += RVNoMoreOffers;
		SupersonicEvents.onRVAdCreditedEvent += RVAdCredited;

		SupersonicEvents.onRVShowFailEvent += RVShowFail;
		SupersonicEvents.onRVWillOpenEvent += RVWillOpen;
		SupersonicEvents.onRVDidCloseEvent += RVDidClose;

		Supersonic.init ();
		Supersonic.initInterstitial (APP_KEY, SystemInfo.deviceUniqueIdentifier);
		Supersonic.initRewardedVideo (APP_KEY, SystemInfo.deviceUniqueIdentifier);
    }

	public static SuperSonicHandler initSuperSonic(GameObject parent) {
		GameObject obj = new GameObject();
		obj.transform.parent = parent.transform;
		obj.name = "SuperSonic";

		obj.AddComponent<SupersonicEvents>();
		SuperSonicHandler ssh =  obj.AddComponent<SuperSonicHandler>();
		// DontDestroyOnLoad keeps the handler and its event component alive across scene loads.
		DontDestroyOnLoad(obj);
		return ssh;
	}

	// ad party

	public void showAd() {
		// Cleared before showing; the next one is loaded at once and ISLoaded sets it true again.
		adReady = false;
		Supersonic.showInterstitial ();
		Supersonic.loadInterstitial ();
		// AdManager.onAdHide is called right after the show request, without waiting for any close
		// event.
		AdManager.instance.onAdHide ();
	}

	public bool adAvailable () {
		return adReady;
	}

	public void moreApps() {
	}

	// rewards

	public void showRewardVideo() {
		// Cleared before showing; RVInitSuccess and RVDidClose set it true again.
		rewardReady = false;
		Supersonic.showRewardedVideo ();
		AdManager.instance.onAdHide ();
	}

	public bool rewardVideoAvailable() {
		return rewardReady;
	}

	private void RVInitSuccess(Dictionary<string, object> dict)
	{
		Debug.Log("RVInitSuccess");
		rewardReady = true;
	}

	private void RVInitFail(string description)
	{
		Debug.Log("RVInitFail " + description);
	}
	
	private void RVNoMoreOffers()
	{
		Debug.Log("RVNoMoreOffers");
	}

	private void RVAdCredited(int credits)
	{
		AdManager.instance.creditVideoReward (this);
		Debug.Log("Rewarded the user with " + credits + " Credits");
	}

	private void RVWillOpen()
	{
		// Music is switched off while the video plays; RVDidClose and RVShowFail later call
		// GlobalState.loadSettings.
		GlobalState.musicEnabled = false;
	}
	
	private void RVDidClose()
	{
		rewardReady = true;
		GlobalState.loadSettings ();
	}
	
	private void RVShowFail(string description)
	{
		GlobalState.loadSettings ();
		Debug.Log("RVShowFail " + description);
	}

	// interstitial

	private void ISInitSuccess()
	{
		Debug.Log("ISInitSuccess");
		// The first interstitial load starts once init succeeds; showAd requests each later load.
		Supersonic.loadInterstitial ();
	}
	
	private void ISInitFail(string description)
	{
		Debug.Log("ISInitFail" + description);
	}
	
	private void ISLoaded()
	{
		Debug.Log("ISLoaded");
		adReady = true;
	}
	
	private void ISLoadedFail(string description)
	{
		Debug.Log("ISLoadedFail " + description);
	}
}

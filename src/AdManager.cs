using UnityEngine;
using System.Collections.Generic;
using System;
#if UNITY_IPHONE
#endif

public class AdManager : MonoBehaviour
{
	//Useful Constants
	private const string PURCHASE_ADS_DISABLED = "purchase_ads_disabled";
	public static AdManager instance;
	
	//Ad Request parameters
	public int minimumFlights = 0;
	public  float  minutesBetweenAds = 5.0f;
	public GenericDialog cover = null;	//What should we use to cover the screen while an ad is visible?
	
	//Private stuff
	private DateTime nextAdd;
	private bool ready;
	private List<IAdNetwork> networks;
	private IAdNetwork appNetwork = null;
	private List<IAdNetwork> videoNetworks;
	private GenericDialog activeCover;	//Cover
	
	private enum VideoReward
	{
		None,
		Continue,
		WatchToEarn,
	};
	
	private VideoReward nextVideoReward = VideoReward.None;	//We need to remember the type of the last vide ochoice we showed. Note that we can progress during the video, but we want to remember the type (like for replay)
	
	void Start()
	{
		if(AdManager.instance == null)
		{
	        AdManager.instance = this;
	        DontDestroyOnLoad(gameObject);
		}
		else
		{
			Destroy(gameObject);
		}		
    }
	
	public void initialize()
	{	
		nextAdd = DateTime.Now;
		networks = new List<IAdNetwork>();
		videoNetworks = new List<IAdNetwork>();
		
		var player = Player.getCurrent();
		IAdNetwork cb = ChartboostHandler.initChartboost(gameObject);		//Use CB for the app center
		IAdNetwork applov = AppLovinHandler.initAppLovin(gameObject);
		IAdNetwork supersonic = SuperSonicHandler.initSuperSonic(gameObject);
		
		networks.Add(supersonic);
		videoNetworks.Add(supersonic);
		networks.Add(applov);
		videoNetworks.Add(applov);
		networks.Add(cb);
		
		appNetwork = cb;	//SuperSonic and AppLovin are not setup to provide open app ads.
		
		if(networks.Count > 0)
		{
			ready = true;
		}
	}
	
	public bool canShowAd()
	{
		return ready && !Player.getCurrent().checkUnlock(AdManager.PURCHASE_ADS_DISABLED);
	}
	
	public void tryShowAd()
	{
		if(canShowAd())
		{
			bool hasFlownEnough = Player.getCurrent().getCounter("flight_count") >= minimumFlights;
			bool timeOk = DateTime.Now > nextAdd;
			
			if(hasFlownEnough && timeOk)
			{
				showAd();
			}
			else
			{
				Debug.Log("It is not time to show an ad.");
			}
		}
		else
		{
			Debug.Log("I am not ready to show an ad.");
		}
	}
	
	public void showAd()
	{
		if(canShowAd())
		{
			for(int i = 0; i < networks.Count; i++)
			{
				if(networks[i].adAvailable())
				{					
					showAdFromNetwork(networks[i]);
					break;
				}
			}
		}
	}
	
	private void showAdFromNetwork(IAdNetwork network)
	{
		activeCover = Instantiate(cover) as GenericDialog;
		GenericDialog.show(activeCover);
		
		try
		{
			network.showAd();
		}
		catch(Exception e)
		{
			onAdHide();
		}
		
		nextAdd = DateTime.Now.AddMinutes(minutesBetweenAds);
	}
	
	public void onAdHide()
	{
		if(activeCover != null)
		{
			Destroy(activeCover.gameObject);
		}
	}
	
	public void disableAdsForPurchase()
	{
		Player.getCurrent().setUnlock(AdManager.PURCHASE_ADS_DISABLED, true);
	}
	
	public bool isPurchaseDisabled()
	{
		return Player.getCurrent().checkUnlock(AdManager.PURCHASE_ADS_DISABLED);
	}
	
	public void moreApps()
	{
		if(appNetwork != null)
		{
			activeCover = Instantiate(cover) as GenericDialog;
			GenericDialog.show(activeCover);
			
			try
			{
				appNetwork.moreApps();
			}
			catch(Exception e)
			{
				onAdHide();
			}
		}
	}
	
	//Video Continue/Rewards
	private IAdNetwork getRewardVideoNetowrk()
	{
		IAdNetwork ret = null;
		
		for(int i = 0; i < videoNetworks.Count; i++)
		{
			var curNet = videoNetworks[i];
			if(curNet.rewardVideoAvailable())
			{
				ret = curNet;
				break;
			}
		}
		return ret;
	}
	
	private void showVideoFromNetwork(IAdNetwork network)
	{
		if(canWatchRewardVideo())
		{
			activeCover = Instantiate(cover) as GenericDialog;	//We can re-use our cover (good for flow)
			GenericDialog.show(activeCover);
			
			try
			{
				network.showRewardVideo();
			}
			catch(Exception e)
			{
				onAdHide();
			}
		}
	}
	
	public bool canWatchRewardVideo()
	{
		return getRewardVideoNetowrk() != null;
	}
	
	public void showRewardVideo()
	{
		var net = getRewardVideoNetowrk();
		if(net != null)
		{
			nextVideoReward = VideoReward.WatchToEarn;
			showVideoFromNetwork(net);
		}
	}
	
	public bool canWatchContinueVideo()
	{
		return getRewardVideoNetowrk() != null;
	}
	
	public void showContinueVideo()
	{
		var net = getRewardVideoNetowrk();
		if(net != null)
		{
			nextVideoReward = VideoReward.Continue;
			showVideoFromNetwork(net);
		}
	}
	
	public void creditVideoReward(IAdNetwork network)
	{
		switch(nextVideoReward)
		{
			case VideoReward.Continue:
				creditContinue();
				break;
			case VideoReward.WatchToEarn:
				creditReward();
				break;
		}
		
		nextVideoReward = VideoReward.None;
	}
	
	/*NOTE: Putting reward logic here, much like a bad chief to all of these disparate classes. Need
	to add some abstraction methods to make slicker... but the only two videos with reward currency 
	are the continue, and the watchToEarn.*/
	
	private void creditContinue()
	{
		GameState.freeContinuesAvailable = 1;
	}
	
	private void creditReward()
	{
		VideoRewardManager.doReward();
	}
}

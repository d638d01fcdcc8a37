/*
 * Gates and grants the watch-to-earn reward with a per-player timestamp and a cooldown in hours.
 * showVideoReward asks AdManager for a reward video, and AdManager's credit path calls doReward,
 * which shows a dialog, rewards only when off cooldown, then restarts the cooldown and saves.
 */
using System;
using UnityEngine;

public class VideoRewardManager
{
	private const string WATCH_TO_EARN_KEY = "watc_to_earn";
	private const string REWARD = "watchToEarn";
	
	public static bool canShowVideoReward()
	{
		return isVideoRewardTime() && AdManager.instance.canWatchRewardVideo();
	}
	
	public static void showVideoReward()
	{
		if(AdManager.instance != null)
		{
			AdManager.instance.showRewardVideo();
		}
	}
	
	public static void doReward()
	{
		var dialog = UnityEngine.Object.Instantiate(PrefabDefines.instance.videoRewardDialog) as GenericDialog;
		GenericDialog.show(dialog);
		
		var player = Player.getCurrent();
		if(isVideoRewardTime())
		{
			var reward = SpecialReward.get(REWARD);
			
			reward.reward.doRewards(player, REWARD, REWARD);
		}
		
		player.setTimeStamp(WATCH_TO_EARN_KEY, DateTime.Now);
		User.getCurrent().persist();
	}
	
	private static bool isVideoRewardTime()
	{
		var player = Player.getCurrent();
		
		// A player with no stored timestamp gets tick zero, so the first check passes.
		var last = player.getTimeStamp(WATCH_TO_EARN_KEY, new DateTime(0));
		var hours = Constants.getFloat("watchToEarnCooldown");
		
		last = last.AddHours(hours);
		
		return DateTime.Now > last;
	}
}

/*
 * Forwards a click to VideoRewardManager to request a reward video.
 */
using UnityEngine;

public class ShowRewardVideoButton : MonoBehaviour
{
	private void OnClick()
	{
		VideoRewardManager.showVideoReward();
	}
}

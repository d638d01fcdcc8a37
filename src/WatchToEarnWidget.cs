/*
 * Shows its content and opens the given dialog only when all tutorials are complete and a reward
 * video is off cooldown and available.
 */
using UnityEngine;

public class WatchToEarnWidget : MonoBehaviour
{
	public GameObject content = null;
	public GenericDialog dialog = null;
	
	private void Update()
	{
		var player = Player.getCurrent();
		bool tutorialsDone = Tutorials.allTutorialsComplete(player);
		
		// Rechecked every frame, so the content hides as soon as the cooldown restarts.
		content.SetActive(tutorialsDone && VideoRewardManager.canShowVideoReward());
	}
	
	private void OnClick()
	{
		var player = Player.getCurrent();
		bool tutorialsDone = Tutorials.allTutorialsComplete(player);
		
		if(tutorialsDone && VideoRewardManager.canShowVideoReward())
		{
			var dialogInstance = Instantiate(dialog) as GenericDialog;
			GenericDialog.show(dialogInstance);
		}
	}
}

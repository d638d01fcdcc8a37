/*
 * Starts one-off tutorial missions when gameplay hooks fire and reports whether tutorials are
 * done. A hook counts as done once the player has an unlock named tutorial_ plus the hook's name.
 * The intro counts as done once its mission is no longer at the front of the player's tutorial
 * queue.
 */
using UnityEngine;

/// <summary>
/// Various hooks the user can use to trigger tutorial dialogs. Also simple tutorial tracking methods.
/// Used in combination with the Null pickup and dialog messages.
/// </summary>
public class Tutorials
{
	private const string PREFIX = "tutorial_";
	public enum Hook
	{
		none, shields, crew, cargo
	};

	public static void triggerHook(Hook tutorial, Player player)
	{
		// Hook.none counts as complete, so it never reaches this branch.
		if (!tutorialComplete(player, tutorial))
		{
			string message = string.Empty;
			string mission = string.Empty;
			switch(tutorial)
			{
			case Hook.shields: message = Dialog.d("lieutenant", "start_tutorial_shields");
				mission = Constants.getString("shieldTutorialMission");
				break;
			case Hook.crew: message = Dialog.d("lieutenant", "start_tutorial_crew"); 
				mission = Constants.getString("crewTutorialMission");
				break;
			case Hook.cargo: message = Dialog.d("lieutenant", "start_tutorial_cargo"); 
				mission = Constants.getString("cargoTutorialMission");
				break;
			}

			// Tracking is reported even when the mission constant turns out to be empty.
			Track.instance.tutorialStart(tutorial.ToString()); 

			if (mission.Length > 0)
			{
				// The unlock is set even when tutorials are disabled, so each hook fires at most
				// once. The mission goes to the front of the queue, and the dialog's callback
				// loads the flight.
				player.setUnlock(getCounterKey(tutorial), true);
				if (GlobalState.enableTutorials)
				{
					player.addTutorial(mission);
					CrewDialog dialog = Object.Instantiate(PrefabDefines.instance.crewDialog) as CrewDialog;
					Character lt = Character.get("lieutenant");
					dialog.setText(message, lt.sprite);
					dialog.setCallback(startTutorial);	
					GenericDialog.show(dialog);
				}
			}
		}
	}

	public static bool tutorialComplete(Player player, Hook tutorial)
	{
		return tutorial == Hook.none || player.checkUnlock(getCounterKey(tutorial));
	}

	public static void startTutorial()
	{
		GameLoad.loadFlight();
	}

	public static string getCounterKey(Hook hook)
	{
		return PREFIX + hook.ToString();
	}

	public static bool isIntroComplete(Player player)
	{
		return player.nextTutorial() != Constants.getString("introTutorialMission");
	}

	public static bool allTutorialsComplete(Player player)
	{
		return tutorialComplete(player, Hook.crew) && tutorialComplete(player, Hook.cargo) && tutorialComplete(player, Hook.shields);
	}
}

// The start. It does the engine's part and no more: registers the scenes the game loads by name, loads
// "GameLoad" and runs frames at a fixed step, printing the game's log. When the game's own load tasks
// have reached the main menu (and the player is back from the daily reward menu that the first start
// of a day opens) it taps the Start button, as the UI toolkit would, and flies for the number of seconds
// given on the command line (30 by default), printing the run about once a second.
using System;
using System.Globalization;
using UnityEngine;

public static class Program
{
	const float STEP = 1f / 60f;

	public static int Main(string[] args)
	{
		float seconds = args.Length > 0 ? float.Parse(args[0], CultureInfo.InvariantCulture) : 30f;
		Scenes.registerAll();
		Application.LoadLevel("GameLoad");
		if (!stepTo("MainMenu"))
		{
			return 1;
		}
		// The first start of a day goes on to the daily reward menu; the player taps its back button.
		Engine.step(STEP);
		if (Menu.loadedMenuName == "DailyRewardMenu")
		{
			Array.Find(UnityEngine.Object.FindObjectsOfType<ChangeSceneButton>(), b => b.scene == "MainMenu").SendMessage("OnClick");
			if (!stepTo("MainMenu"))
			{
				return 1;
			}
		}
		Console.WriteLine("== Main menu reached; tapping Start");
		UnityEngine.Object.FindObjectsOfType<StartButton>()[0].SendMessage("OnClick");
		for (int frame = 1; frame <= seconds / STEP; frame++)
		{
			Engine.step(STEP);
			if (frame % 60 == 0)
			{
				Console.WriteLine(string.Format("== {0,3:F0}s distance {1:F0} score {2} coins {3} health {4} sector {5}",
					frame * STEP, GameState.distance, GameState.getScore(), GameState.getCoins(), GameState.health, GameState.sector));
			}
			if (Application.loadedLevelName == "ResultsScreen")
			{
				Console.WriteLine("== The run ended in the results scene");
				break;
			}
		}
		Console.WriteLine("== " + Engine.errors.Count + " errors in the log");
		return Engine.errors.Count == 0 ? 0 : 1;
	}

	static bool stepTo(string menu)
	{
		for (int frame = 0; Menu.loadedMenuName != menu; frame++)
		{
			if (frame > 60 * 60)
			{
				Console.WriteLine("The menu " + menu + " was not reached.");
				return false;
			}
			Engine.step(STEP);
		}
		return true;
	}
}

using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// A fresh process state for each test, as a restart of the app would give, and the game booted to its
// main menu the way a player starts it.
public static class TestGame
{
	static List<KeyValuePair<FieldInfo, object[]>> initial;

	// keepSave starts the app again on the save the last run left.
	public static void restart(bool keepSave = false)
	{
		string folder = Engine.persistentDataPath;
		Engine.reset();
		if (initial == null)
		{
			initial = new List<KeyValuePair<FieldInfo, object[]>>();
			save(typeof(Engine).Assembly);
			save(typeof(GameState).Assembly);
		}
		restore();
		Engine.quiet = true;
		Engine.persistentDataPath = keepSave ? folder : Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString("N"));
		UnityEngine.Random.seed = 1;
		Scenes.registerAll();
	}

	// The game started from its first scene, on the state the test has set, up to the main menu.
	public static void start()
	{
		Application.LoadLevel("GameLoad");
		stepTo("MainMenu");
	}

	// A new player's first start goes on from the main menu to the daily reward menu; the player taps its
	// back button to return.
	public static void backToMainMenu()
	{
		stepTo("DailyRewardMenu");
		open("MainMenu");
	}

	// Taps the button of the menu that is up which opens that menu, and steps until the new menu is up.
	public static void open(string menu)
	{
		Array.Find(UnityEngine.Object.FindObjectsOfType<ChangeSceneButton>(), b => b.scene == menu).SendMessage("OnClick");
		stepTo(menu);
	}

	static void stepTo(string menu)
	{
		for (int frame = 0; Menu.loadedMenuName != menu; frame++)
		{
			Assert.True(frame < 60 * 30, menu + " was not reached");
			Engine.step();
		}
	}

	// Every line the game logs from now on.
	public static List<string> log()
	{
		List<string> lines = new List<string>();
		Engine.onLog = lines.Add;
		return lines;
	}

	public static void boot()
	{
		restart();
		start();
	}

	public static void reboot()
	{
		restart(true);
		start();
	}

	// The initial value of every static field, with the contents of the collections it holds.
	static void save(Assembly assembly)
	{
		foreach (Type type in assembly.GetTypes())
		{
			if (!type.ContainsGenericParameters)
			{
				RuntimeHelpers.RunClassConstructor(type.TypeHandle);
				foreach (FieldInfo f in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (!f.IsLiteral)
					{
						object value = f.GetValue(null);
						object[] items = null;
						if (value is IList)
						{
							items = new object[((IList)value).Count];
							((IList)value).CopyTo(items, 0);
						}
						else if (value is IDictionary)
						{
							items = new object[((IDictionary)value).Count];
							((IDictionary)value).CopyTo(items, 0);
						}
						initial.Add(new KeyValuePair<FieldInfo, object[]>(f, new object[] { value, items }));
					}
				}
			}
		}
	}

	static void restore()
	{
		foreach (KeyValuePair<FieldInfo, object[]> entry in initial)
		{
			object value = entry.Value[0];
			object[] items = (object[])entry.Value[1];
			if (!entry.Key.IsInitOnly)
			{
				entry.Key.SetValue(null, value);
			}
			if (value is Array)
			{
				Array.Copy(items, (Array)value, items.Length);
			}
			else if (value is IList)
			{
				((IList)value).Clear();
				foreach (object item in items)
				{
					((IList)value).Add(item);
				}
			}
			else if (value is IDictionary)
			{
				((IDictionary)value).Clear();
				foreach (DictionaryEntry item in items)
				{
					((IDictionary)value).Add(item.Key, item.Value);
				}
			}
		}
	}
}

/*
 * Owns the logged-in flag and the Player read from disk, and writes the player back when it has
 * changed. logIn must run before persist, which writes nothing until then.
 */
using UnityEngine;

public class User
{
	private const string PLAYER_BLOB = "blob";
	private const string USER_PREFIX = "100";
	private const string PASSWORD_PREFIX = "PASSWORD_PREFIX_PLACEHOLDER";
	private static User currentUser;
	private bool loggedIn;
	private Player player;
	
	public User()
	{
	}

	public static User getCurrent()
	{
		if (currentUser == null)
		{
			currentUser = new User();
		}
		return currentUser;
	}

	public Player getPlayer()
	{
		return player;
	}

	public void logIn()
	{
		player = new Player();
		string save = DiskIO.read();
		// An empty read means no save exists, so the constructor's defaults stand and stay dirty
		// for the first persist.
		if (save == string.Empty)
		{
			Debug.Log("Creating new player.");
		}
		else
		{
			Debug.Log("Loading player with data: " + save);
			player.fromJSON(save);
		}
		Player.setCurrent(player);
		loggedIn = true;	
	}

	public bool isLoggedIn()
	{
		return loggedIn;
	}

	public void persist()
	{
		if (loggedIn)
		{
			if (player.isDirty())
			{
				string save = player.toJSON();
				Debug.Log("Persisting player with data " + save);
				DiskIO.write(save);
				// Lowered only after the write, so later calls skip writing until something
				// changes again.
				player.clearDirty();
                NotificationManager.updateNotifs();
			}
			else
			{
				Debug.Log("Tried to persist, but player was clean.");
			}
		}
		else 
		{
			Debug.Log("Tried to persist, but player was not logged in.");
		}
	}

	public void reset()
	{
		Debug.Log("Reseting Player");

		player = new Player();
		Player.setCurrent(player);
		player.flagDirty();
		// The new defaults are written only if logIn has already run.
		persist();
	}
}

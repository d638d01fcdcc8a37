using UnityEngine;

// The ship's templates ("prefabs"): the player with its ship, and the widgets, effects, music, continue
// dialog and powerup pickups of a flight, built from blank placeholders. Each call builds a new template.
public static partial class Prefabs
{
	// The player, carried along the path, with the ship as its child; the menu camera that shows the
	// ship before the flight and the flight's HUD (transmissions, the pause button) travel with it.
	public static GameObject player()
	{
		GameObject player = Engine.prefab("Player");
		player.tag = "Player";
		PlayerController controller = player.AddComponent<PlayerController>();
		PathFollower follower = player.AddComponent<PathFollower>();
		follower.noCleanup = true;
		follower.accelerator = player.AddComponent<PlayerAccelerator>();
		player.AddComponent<TouchControls>();
		player.AddComponent<CargoHolder>();

		GameObject ship = Engine.prefab("Spaceship", player.transform);
		controller.spaceship = ship.AddComponent<SpaceshipController>();
		controller.spaceship.model = Engine.prefab("Model", ship.transform);
		controller.spaceship.explosion = explosion();
		ship.AddComponent<BoxCollider>().isTrigger = true;
		ship.AddComponent<Weapon>();

		Engine.prefab("MenuCamera", player.transform).AddComponent<MenuCamera>();
		GameObject hud = Engine.prefab("HUD", player.transform);
		hud.tag = "HUD";
		Transmission transmission = Engine.prefab("Transmission", hud.transform).AddComponent<Transmission>();
		transmission.text = Engine.prefab("Text", transmission.transform).AddComponent<UILabel>();
		transmission.portrait = Engine.prefab("Portrait", transmission.transform).AddComponent<UISprite>();
		Message message = Engine.prefab("Message", hud.transform).AddComponent<Message>();
		message.text = Engine.prefab("Text", message.transform).AddComponent<UILabel>();
		ProgressToaster toaster = Engine.prefab("Toaster", hud.transform).AddComponent<ProgressToaster>();
		toaster.text = Engine.prefab("Text", toaster.transform).AddComponent<UILabel>();
		GameObject pause = Engine.prefab("PauseButton", hud.transform);
		pause.AddComponent<Pause>().sprite = pause.AddComponent<UISprite>();
		pause.AddComponent<SuspendButton>();
		return player;
	}

	public static ScoreWidget scoreWidget()
	{
		ScoreWidget widget = Engine.prefab("ScoreWidget").AddComponent<ScoreWidget>();
		widget.label = Engine.prefab("Label", widget.transform).AddComponent<UILabel>();
		return widget;
	}

	public static PooledObject healthBar()
	{
		PooledObject bar = pooled("HealthBar");
		bar.gameObject.AddComponent<HealthBar>().bar = Engine.prefab("Bar", bar.transform).AddComponent<UISprite>();
		return bar;
	}

	public static Effect explosion()
	{
		return pooled("Explosion").gameObject.AddComponent<Effect>();
	}

	public static GameAudio music()
	{
		return Engine.prefab("Music").AddComponent<GameAudio>();
	}

	// The countdown, the premium continue, and the video offer, its absence or the free continue it
	// earned; a tap on the dialog itself closes it and ends the run.
	public static ContinueDialog continueDialog()
	{
		ContinueDialog dialog = Engine.prefab("ContinueDialog").AddComponent<ContinueDialog>();
		Transform t = dialog.transform;
		dialog.countdownBar = Engine.prefab("CountdownBar", t).AddComponent<UISprite>();
		dialog.countdownLabel = Engine.prefab("CountdownLabel", t).AddComponent<UILabel>();
		dialog.canWatchContent = Engine.prefab("CanWatch", t);
		dialog.noWatchContent = Engine.prefab("NoWatch", t);
		dialog.hasWatchedContent = Engine.prefab("HasWatched", t);
		dialog.bigCloseButton = Engine.prefab("CloseButton", t);
		dialog.tutorialContainer = Engine.prefab("Tutorial", t);
		Engine.prefab("ContinueButton", t).AddComponent<ContinueButton>().continueDialog = dialog;
		Engine.prefab("WatchButton", dialog.canWatchContent.transform).AddComponent<WatchToContinueButton>().continueDialog = dialog;
		ContinueButton free = Engine.prefab("FreeContinueButton", dialog.hasWatchedContent.transform).AddComponent<ContinueButton>();
		free.continueDialog = dialog;
		free.free = true;
		return dialog;
	}

	// A pickup for each powerup in the data files.
	public static Obstacle[] powerups()
	{
		string[] ids = { "shield", "score", "damage" };
		Obstacle[] pickups = new Obstacle[ids.Length];
		for (int i = 0; i < ids.Length; i++)
		{
			PooledObject p = pooled("Powerup_" + ids[i]);
			p.gameObject.AddComponent<Pickup>().powerupId = ids[i];
			p.gameObject.AddComponent<BoxCollider>().isTrigger = true;
			pickups[i] = p.gameObject.AddComponent<Obstacle>();
		}
		return pickups;
	}

	internal static PooledObject pooled(string name)
	{
		PooledObject p = Engine.prefab(name).AddComponent<PooledObject>();
		p.poolName = name;
		return p;
	}
}

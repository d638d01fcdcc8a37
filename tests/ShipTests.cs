/*
 * Drives a booted game through whole flights, each step of which moves the simulated clock. The
 * helpers give the tests a shared starting point: fly() quiets the obstacle generator so that only
 * what a test spawns is on the path, and spawn() drops templates a given distance ahead of the
 * ship in a given lane. Lane 0 is the ship's own lane and lane 2 is off to its side. The tests
 * then run the clock and check the scene and GameState for the result.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// The ship in flight: steering, pickups, obstacles and the damage they do, cargo, death and continue.
public class ShipTests
{
	// Boots to the main menu with the tutorials done, quiets the obstacle generator and clears what it
	// placed, then taps Start. The ship flies in the centre lane of the plus layout.
	static PlayerController fly()
	{
		TestGame.boot();
		TestGame.backToMainMenu();
		Player p = Player.getCurrent();
		foreach (Tutorials.Hook hook in new Tutorials.Hook[] { Tutorials.Hook.shields, Tutorials.Hook.crew, Tutorials.Hook.cargo })
		{
			p.setUnlock(Tutorials.getCounterKey(hook), true);
		}
		p.setUnlock("continue_tutorial", true);
		ObstacleSet set = PrefabDefines.instance.defaultObstacles;
		// With every chance zeroed the generator places nothing further, so the only obstacles the
		// ship meets are the ones a test spawns.
		set.fillChance = 0;
		set.scoreChance = 0;
		set.additionalScoreChance = 0;
		// Obstacles placed before the chances were zeroed are sent back to their pools.
		foreach (Obstacle o in Object.FindObjectsOfType<Obstacle>())
		{
			ObjectPool.Destroy(o.gameObject);
		}
		// Taps Start as a player would, and one step lets the flight begin before the controller
		// is read.
		Object.FindObjectsOfType<StartButton>()[0].SendMessage("OnClick");
		Engine.step();
		return GameSceneController.find().player;
	}

	// Places a template on the path ahead of the ship as the obstacle generator does, and returns it.
	static GameObject spawn(Obstacle template, float ahead, int lane)
	{
		ObstacleGenerator generator = GameSceneController.find().segmentController.getTravelingPath().generator;
		// The distance is counted along the path from where the ship already is, so the same ahead
		// value always puts an obstacle the same way in front of it.
		float distance = generator.path.getDistance() + ahead;
		Transform conf = generator.getConfAt(distance).transform;
		generator.spawn(conf.GetComponent<GeneratorConfig>(), template, distance, lane);
		// The spawned instance is added as the newest child of its config, and the obstacle's
		// GameObject is that child's first child.
		return conf.GetChild(conf.childCount - 1).GetChild(0).gameObject;
	}

	static Obstacle obstacle(string name)
	{
		// Looks the obstacle up by its name in the default set.
		return PrefabDefines.instance.defaultObstacles.obstacles.First(o => o.name == name);
	}

	/// <summary>
	/// Builds an obstacle template at runtime from a prefab, so that a test can use a component
	/// that no stock obstacle carries.
	/// </summary>
	static T template<T>(string name) where T : Component
	{
		GameObject go = Engine.prefab(name);
		// The pool name matches the prefab name, so each reused instance goes back to the pool it
		// came from.
		go.AddComponent<PooledObject>().poolName = name;
		go.AddComponent<BoxCollider>();
		go.AddComponent<Obstacle>();
		return go.AddComponent<T>();
	}

	/// <summary>
	/// Presses at a fixed screen point and releases at that point plus by, one step apart, so the
	/// release reads as a swipe and not as a tap.
	/// </summary>
	static void swipe(Vector3 by)
	{
		Vector3 start = new Vector3(360, 640, 0);
		Engine.setMouse(start, true);
		Engine.step();
		Engine.setMouse(start + by, false);
		Engine.step();
	}

	// The ship, without a shield, flies into an asteroid with its last point of hull.
	static void crash()
	{
		// With shooting off, the weapon cannot destroy the asteroid before it reaches the ship.
		Weapon.shootingEnabled = false;
		GameState.maxShields = 0;
		GameState.shieldCharge = 0;
		GameState.health = 1;
		spawn(obstacle("Asteroid"), 10, 0);
		Engine.run(1f);
	}

	static ContinueButton continueButton(bool free)
	{
		// Passing true to GetComponentsInChildren also finds buttons that are inactive, so either
		// button can be found whichever one the dialog shows.
		return Object.FindObjectsOfType<ContinueDialog>().Single().GetComponentsInChildren<ContinueButton>(true).First(b => b.free == free);
	}

	[Fact]
	public void swipeMovesShipToTheLaneInThatDirection()
	{
		PlayerController player = fly();
		LaneLayout layout = GameSceneController.find().getCurrentLayout();
		Assert.Equal(layout.LanePosition(layout.GetDefaultLane()), player.spaceship.transform.localPosition);

		swipe(new Vector3(200, 0, 0));
		Engine.run(0.5f);

		// A 200 pixel swipe to the right moves the ship from the centre lane to lane 2.
		Assert.Equal(layout.LanePosition(2), player.spaceship.transform.localPosition);
	}

	[Fact]
	public void pickupsGiveScoreCoinsAndTimedPowerups()
	{
		fly();
		Obstacle[] powerups = PrefabDefines.instance.powerups;
		spawn(powerups.First(o => o.GetComponent<Pickup>().powerupId == "score"), 5, 0);
		spawn(powerups.First(o => o.GetComponent<Pickup>().powerupId == "damage"), 10, 0);
		spawn(PrefabDefines.instance.defaultObstacles.scorePickups[0], 15, 0);
		// The pickups sit 5, 10 and 15 ahead in the ship's lane, so all of them are collected
		// within 1.5 seconds.
		Engine.run(1.5f);

		Assert.True(GameState.isPowerupActive("score"));
		Assert.True(GameState.isBonusActive(Powerup.Type.ExtraDamage));
		Assert.Equal(3, GameState.getCoins());
		// The pickup's 10 points go through the multiplier that is active while the score powerup
		// lasts.
		Assert.Equal(GameState.applyScoreMultiplier(10), GameState.getScore());
		Assert.Equal(Loc.t("gunner_use_powerup"), Object.FindObjectsOfType<Transmission>().Single().text.text);

		// Runs the clock for exactly the score powerup's duration for this player, after which
		// both the powerup and its bonus must be off.
		Engine.run(Powerup.get("score").getPlayerDuration(Player.getCurrent()));
		Assert.False(GameState.isPowerupActive("score"));
		Assert.False(GameState.isBonusActive(Powerup.Type.Score));

		// A magnet's effect goes back to its pool with its pickup, and not again when that pickup is reused.
		PooledObject magnet = Engine.prefab("MagnetEffect").AddComponent<PooledObject>();
		magnet.poolName = "MagnetEffect";
		Pickup coin = template<Pickup>("MagnetCoin");
		// An empty id means the coin grants no powerup, so only the magnet effect is tested.
		coin.powerupId = string.Empty;
		spawn(coin.GetComponent<Obstacle>(), 5, 0).GetComponent<Pickup>().startMagneting(magnet.GetFromPool());
		Engine.run(1f);
		// After one second the coin has been collected and its effect returned, so this effect
		// comes from that same pool.
		PooledObject effect = magnet.GetFromPool();
		spawn(coin.GetComponent<Obstacle>(), 5, 0);
		// If the reused coin sent the magnet effect back to its pool a second time, it would hide
		// this effect, which another owner is now holding.
		Assert.True(effect.gameObject.activeSelf);
	}

	[Fact]
	public void weaponShootsDestructableWithHealthBarUntilItExplodes()
	{
		fly();
		GameObject asteroid = spawn(obstacle("Asteroid"), 20, 0);
		Engine.run(0.1f);
		// The last argument compares the fill to 3 decimal places, since the fraction is a float.
		Assert.Equal(2f / 3f, Object.FindObjectsOfType<HealthBar>().Single().bar.fillAmount, 3);

		Engine.run(1.2f);
		Assert.False(asteroid.activeSelf);
		Assert.Empty(Object.FindObjectsOfType<HealthBar>());
		// The 50 points for the asteroid go through the score multiplier, and the widget shows the
		// same value with a plus sign.
		int shown = GameState.applyScoreMultiplier(50);
		Assert.Equal(shown, GameState.getScore());
		Assert.Equal("+" + shown, Object.FindObjectsOfType<ScoreWidget>().Single().label.text);
		Assert.Single(Object.FindObjectsOfType<Effect>());
		Assert.Equal(1, GameState.getCounter(CounterJob.Type.destroy_asteroids));

		// Two more seconds let the explosion and the score widget finish and go away.
		Engine.run(2f);
		Assert.Empty(Object.FindObjectsOfType<Effect>());
		Assert.Empty(Object.FindObjectsOfType<ScoreWidget>());
	}

	[Fact]
	public void weaponLeavesTargetsInOtherLanesAlone()
	{
		fly();
		spawn(obstacle("Asteroid"), 20, 2);
		Engine.run(1f);
		Assert.Empty(Object.FindObjectsOfType<HealthBar>());
		// Nothing is shot, so the score stays 0 and no health bar appears.
		Assert.Equal(0, GameState.getScore());
	}

	[Fact]
	public void unloadedSegmentTakesBackTheHealthBarsOfItsDestructables()
	{
		fly();
		spawn(obstacle("Asteroid"), 20, 0);
		Engine.run(0.1f);
		Assert.Single(Object.FindObjectsOfType<HealthBar>());

		// Unloading the segment has to take back the health bars too; otherwise they would stay in
		// the scene over empty space.
		GameSceneController.find().segmentController.getTravelingPath().cleanup();
		Assert.Empty(Object.FindObjectsOfType<HealthBar>());
	}

	[Fact]
	public void crashSpendsShieldThenHullAndBlowsObstacleUpAndTheShieldRechargesAfterTheDelay()
	{
		PlayerController player = fly();
		Weapon.shootingEnabled = false;
		GameObject asteroid = spawn(obstacle("Asteroid"), 10, 0);
		// At full shield and full hull the first asteroid costs only the shield and still blows
		// up.
		Engine.run(1f);
		Assert.False(asteroid.activeSelf);
		Assert.Equal(0f, GameState.shieldCharge);
		Assert.Equal(GameState.maxHealth, GameState.health);

		// With the shield now empty, the second asteroid takes one point of hull.
		spawn(obstacle("Asteroid"), 10, 0);
		Engine.run(1f);
		Assert.Equal(GameState.maxHealth - 1, GameState.health);

		// A shield holding less than the hit absorbs what it holds.
		GameState.shieldCharge = 0.5f;
		// Calls the damage directly to trace the split: the hit of 1 takes the shield's 0.5 and
		// leaves 0.5 for the hull, so maxHealth - 1 becomes maxHealth - 1.5.
		player.spaceship.doDamage(obstacle("Asteroid"));
		Assert.Equal(0f, GameState.shieldCharge);
		Assert.Equal(GameState.maxHealth - 1.5f, GameState.health);

		// The shield delay runs from the last hit, so just before it runs out the shield is still
		// empty, and within 0.5 seconds after that it charges.
		Engine.run(GameState.shieldDelay - 0.1f);
		Assert.Equal(0f, GameState.shieldCharge);
		Engine.run(0.5f);
		Assert.True(GameState.shieldCharge > 0f);
	}

	[Fact]
	public void mineArmsAsTheShipNearsAndHurtsItWithinRange()
	{
		fly();
		Weapon.shootingEnabled = false;
		// The mine sits in lane 2, so any damage the ship takes must come from the blast range and
		// not from flying into it.
		GameObject mine = spawn(obstacle("Mine"), 28, 2);
		// A hit the mine outlives gives it a health bar, which goes with the mine when it detonates.
		mine.SendMessage("DoDamage", 1f);
		Engine.run(1.9f);
		Assert.True(mine.activeSelf);
		Assert.Single(Object.FindObjectsOfType<HealthBar>());

		// Between 1.9 and 2.2 seconds the ship comes into arming range and the mine detonates; the
		// shield is emptied by the blast.
		Engine.run(0.3f);
		Assert.False(mine.activeSelf);
		Assert.Equal(0f, GameState.shieldCharge);
		Assert.Single(Object.FindObjectsOfType<Effect>());
		Assert.Empty(Object.FindObjectsOfType<HealthBar>());
	}

	[Fact]
	public void meteorsAndPathedObstaclesMoveOnlyOnceTheShipIsNear()
	{
		fly();
		Weapon.shootingEnabled = false;
		GameObject meteor = spawn(obstacle("Meteor"), 50, 2);
		PathedObstacle pathedTemplate = template<PathedObstacle>("Pathed");
		// An AutoTrigger on the pathed template lets it start by itself once the ship comes near.
		pathedTemplate.gameObject.AddComponent<AutoTrigger>();
		pathedTemplate.speed = -10;
		// The parent is taken because it is the part that follows the path; the obstacle itself
		// stays put within it.
		Transform pathed = spawn(pathedTemplate.GetComponent<Obstacle>(), 50, 4).transform.parent;
		// One step lets both objects settle before their starting positions are recorded.
		Engine.step();
		Vector3 meteorStart = meteor.transform.localPosition;
		Vector3 pathedStart = pathed.position;

		Engine.run(1f);
		// Fifty units ahead is still too far for either of them to start.
		Assert.Equal(meteorStart, meteor.transform.localPosition);
		Assert.Equal(pathedStart, pathed.position);

		Engine.run(0.7f);
		// The meteor's local z falls as it flies towards the ship.
		Assert.True(meteor.transform.localPosition.z < meteorStart.z);
		Assert.True(Vector3.Distance(pathedStart, pathed.position) > 1f);
	}

	[Fact]
	public void enemyShipFliesInKeepsItsLeadFiresAndIsShotDown()
	{
		PathFollower player = fly().GetComponent<PathFollower>();
		Weapon.shootingEnabled = false;
		// Hull enough for the enemy's three shots.
		GameState.health = 10;
		// Loading the segment puts its enemy ship into the scene at once.
		Application.LoadLevelAdditive("Segment3");
		Engine.step();
		EnemyShip enemy = Object.FindObjectsOfType<EnemyShip>().Single();
		for (int frame = 0; EnemyShip.activeEnemy != enemy; frame++)
		{
			// The loop is capped by a number of steps, so an enemy that never arrives fails the
			// test instead of hanging it.
			Assert.True(frame < 60 * 30, "the enemy did not fly in");
			Engine.step();
		}
		Assert.Equal(1f, enemy.pathFollower.getCompletionAmount());

		Engine.run(2f);
		Spline path = player.path;
		// The enemy is expected to sit exactly lead units further along the player's own spline
		// than the player is.
		Assert.Equal(path.GetPositionOnSpline(path.ConvertDistanceToNormalizedParameter(player.getDistance() + enemy.lead)), enemy.transform.position);
		// Over the wreck the centre is the only safe lane.
		Assert.Equal(Vector3.zero, enemy.waypointFollower.transform.localPosition);
		Assert.Equal(0f, GameState.shieldCharge);
		// With the shield taken, any enemy shot that hits lowers the hull below 10.
		Assert.True(GameState.health < 10);

		Weapon.shootingEnabled = true;
		// A Unity object that has been destroyed compares equal to null, so the loop ends once the
		// enemy is gone.
		for (int frame = 0; enemy != null; frame++)
		{
			Assert.True(frame < 60 * 5, "the enemy was not shot down");
			Engine.step();
		}
		ScoreWidget widget = Object.FindObjectsOfType<ScoreWidget>().Single();
		Assert.Equal("+" + GameState.applyScoreMultiplier(200), widget.label.text);
		// The explosion plays where the score widget appears.
		Assert.Contains(Object.FindObjectsOfType<Effect>(), e => e.transform.position == widget.transform.position);
		Assert.Equal(1, GameState.getCounter(CounterJob.Type.destroy_ships));
		// Destroying the enemy also clears the shots it has fired.
		Assert.Empty(Object.FindObjectsOfType<EnemyProjectile>());
	}

	[Fact]
	public void carrierDropsCrateThatGoesIntoTheHoldAndIsSoldWhenTheFlightEnds()
	{
		fly();
		Weapon.shootingEnabled = false;
		// The test relies on the first scheduled obstacle being a cargo carrier.
		Obstacle template = GameSceneController.find().obstacleScheduler.scheduledObstacles[0];
		CargoCrate value = template.GetComponent<CargoCarrier>().cargo.GetComponent<CargoCrate>();
		value.minValue = 3;
		value.maxValue = 4;
		GameObject carrier = spawn(template, 40, 2);
		CargoCrate crate = carrier.GetComponentsInChildren<CargoCrate>(true).Single();
		// The crate's value is minValue times cargoValue, cut down to a whole number; for example,
		// at a cargoValue of 1.5 it would be 3 × 1.5 = 4.5, read as 4.
		Assert.Equal((int)(3 * GameState.cargoValue), crate.getValue());
		carrier.SendMessage("DoCrash");
		// When the carrier crashes, the crate is moved onto the traveling path and lights its
		// halo, so that it stays behind as a pickup.
		Assert.Equal(GameSceneController.find().segmentController.getTravelingPath().transform, crate.transform.parent);
		Assert.True(crate.halo.activeSelf);

		// The carrier was in lane 2, so the ship swipes right and collects the crate.
		swipe(new Vector3(200, 0, 0));
		Engine.run(3f);
		Assert.False(crate.gameObject.activeSelf);
		int coins = GameState.getCoins();

		GameSceneController.find().endGame();
		// Ending the flight sells what is in the hold for its value in coins.
		Assert.Equal(coins + crate.getValue(), GameState.getCoins());
		Assert.Equal(1, GameState.getCounter(CounterJob.Type.deliver_cargo));
		// The sell effect appears one step after endGame.
		Engine.step();
		Assert.Single(Object.FindObjectsOfType<CargoSellEffect>());
	}

	[Fact]
	public void fullHoldLeavesCratesInTheWorldWithTheirHalo()
	{
		fly();
		Obstacle crate = PrefabDefines.instance.defaultObstacles.cargoCrates[0];
		spawn(crate, 5, 0);
		spawn(crate, 10, 0);
		GameObject third = spawn(crate, 15, 0);
		Engine.run(1.5f);

		// The hold has room for 2 crates, so the third one cannot be taken.
		Assert.Equal(2f, GameState.maxCargo);
		Assert.True(third.activeSelf);
		Assert.True(third.GetComponent<CargoCrate>().halo.activeSelf);
		// FindObjectsOfType returns only active objects, so this shows that the two collected
		// crates are no longer in the scene.
		Assert.Single(Object.FindObjectsOfType<CargoCrate>());
	}

	[Fact]
	public void paidContinueRestoresTheDisabledShipOnlyWithPremium()
	{
		PlayerController player = fly();
		// Starts with no premium currency, so the paid continue cannot be afforded.
		Player.getCurrent().setPremium(0);
		crash();
		Assert.False(GameState.alive);
		Assert.False(player.spaceship.model.activeSelf);
		Assert.False(TouchControls.swipeEnabled);

		// Gives the continue dialog time to appear before its buttons are used.
		Engine.run(2.5f);
		// Without premium the tap changes nothing: the ship stays dead and the dialog stays open.
		continueButton(false).SendMessage("OnClick");
		Engine.step();
		Assert.False(GameState.alive);
		Assert.Single(Object.FindObjectsOfType<ContinueDialog>());

		Player.getCurrent().setPremium(10);
		continueButton(false).SendMessage("OnClick");
		Engine.step();

		Assert.True(GameState.alive);
		Assert.Equal(GameState.maxHealth, GameState.health);
		Assert.True(player.spaceship.model.activeSelf);
		Assert.True(TouchControls.swipeEnabled);
		// In this test the continue costs exactly the 10 premium that was given.
		Assert.Equal(0, Player.getCurrent().getPremium());
		Assert.Equal(1, GameState.getCounter(CounterJob.Type.use_continue));
		Assert.Empty(Object.FindObjectsOfType<ContinueDialog>());
	}

	[Fact]
	public void watchedVideoGivesAFreeContinue()
	{
		fly();
		crash();
		Engine.run(2.5f);
		int premium = Player.getCurrent().getPremium();
		Object.FindObjectsOfType<WatchToContinueButton>().Single().SendMessage("OnClick");
		// Half a second lets the video finish and the free button become usable.
		Engine.run(0.5f);
		continueButton(true).SendMessage("OnClick");
		Engine.step();

		Assert.True(GameState.alive);
		Assert.Equal(premium, Player.getCurrent().getPremium());
		// Only one free continue is allowed, and this one has now been used.
		Assert.False(GameState.canFreeContinue());
	}

	[Fact]
	public void countdownRunningOutEndsTheRunInTheResultsScene()
	{
		fly();
		Player p = Player.getCurrent();
		int credits = p.getCredits();
		// Sets a high score the run cannot beat, to show that the all-time best is kept and not
		// overwritten.
		p.setHighScore(1000000);
		GameState.addScore(10);
		crash();
		int score = GameState.getScore();
		// As with the enemy wait, a cap on steps turns a run that never ends into a failed test.
		for (int frame = 0; Application.loadedLevelName != "ResultsScreen"; frame++)
		{
			Assert.True(frame < 60 * 20, "the results scene was not reached");
			Engine.step();
		}

		Assert.Equal(1, p.getCounter("flight_count"));
		Assert.True(p.getLastFlightTime() > System.DateTime.Today.AddDays(-1));
		// The final coins of the run are added to the player's credits.
		Assert.Equal(credits + GameState.getCoinsFinal(), p.getCredits());
		// The better score of all time is kept; this week's is the run's.
		Assert.Equal(1000000, p.getHighScore());
		Assert.Equal(score, p.getThisWeekHighScore());
		Assert.Equal((int)GameState.distance, p.getFarthestDistance());
		Assert.Equal(GameState.distance, p.getDailyDistance());
	}

	[Fact]
	public void suspendingTheAppPausesTheFlightAndThePauseButtonResumesIt()
	{
		fly();
		// Suspending and then resuming the app leaves the flight paused, so distance does not grow
		// while the clock runs.
		Engine.pause(true);
		Engine.pause(false);
		Engine.step();
		float distance = GameState.distance;
		Engine.run(1f);
		Assert.Equal(distance, GameState.distance);

		// The pause button's click resumes play, and distance grows again.
		Object.FindObjectsOfType<Pause>().Single().SendMessage("OnClick");
		Engine.run(0.5f);
		Assert.True(GameState.distance > distance);
	}
}

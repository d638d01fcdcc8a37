/*
 * Tests flight generation in two ways: whole runs through the scene, and its rules one class at a
 * time. The run tests tap the start button and call Engine.step frame by frame, setting health
 * back to full each frame. They then read MasterPath, the sector and mission controllers and the
 * pooled objects in the scene. The rule tests build LaneTracker, the workers, ObstacleScheduler
 * and SegmentGroup directly, with numbers placed at the edges of each rule.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

// Flight: the path, segments, missions and sectors generated ahead of the ship, zones, and the rules
// of lane reservations, workers and scheduled obstacles that they rest on.
public class FlightTests
{
	[Fact]
	public void aFlightFromTheStartButtonGeneratesPathAheadOfTheShip()
	{
		TestGame.boot();
		TestGame.backToMainMenu();
		// The cargo tutorial hook is marked done before the flight starts.
		Player.getCurrent().setUnlock(Tutorials.getCounterKey(Tutorials.Hook.cargo), true);
		Object.FindObjectsOfType<StartButton>()[0].SendMessage("OnClick");
		GameSceneController gs = GameSceneController.find();
		MasterPath path = gs.segmentController.getTravelingPath();
		HashSet<string> seen = new HashSet<string>();
		// The loop runs for 2700 frames. Every 30th frame it checks that the path stays over 100
		// ahead of the ship, both to its end and at its last waypoint, and records the pool names
		// of spawned objects.
		for (int frame = 1; frame <= 60 * 45; frame++)
		{
			// Kept whole, so the ship flies the whole time.
			GameState.health = GameState.maxHealth;
			Engine.step();
			if (frame % 30 == 0)
			{
				Assert.True(path.getDistanceToEnd() > 100, "the path ends close ahead of the ship");
				Assert.True(path.generator.getWaypoint(path.generator.getWaypointCount() - 1).distance > path.getDistance() + 100);
				foreach (PooledObject spawned in Object.FindObjectsOfType<PooledObject>())
				{
					seen.Add(spawned.poolName);
				}
			}
		}
		Assert.True(GameState.distance > 500);
		// Each listed pool must have spawned at least once, and so must at least one powerup.
		Assert.Superset(new HashSet<string> { "Coin", "Asteroid", "Mine", "Meteor", "Crate", "Dust" }, seen);
		Assert.Contains(seen, name => name.StartsWith("Powerup_"));
		Assert.True(GameState.sector >= 2, "sector " + GameState.sector);
		// The sector being generated stays ahead of the sector being flown.
		Assert.True(gs.sectorController.getGeneratingSector() > GameState.sector);
		Assert.True(gs.missionController.getGeneratingMisssion() >= 3);
		Assert.NotNull(gs.missionController.currentMission);
		Assert.Empty(Engine.errors);
	}

	[Fact]
	public void zoneColoursAndEffectsFollowTheBackdrop()
	{
		TestGame.boot();
		TestGame.backToMainMenu();
		// Two segment scenes are loaded a frame apart, then run for a second before their zone
		// objects are checked.
		Application.LoadLevelAdditive("Segment1");
		Engine.step();
		Application.LoadLevelAdditive("Segment2");
		Engine.run(1);
		// The run is flown in the player's zone, the first: beacons shine, stations keep their colour.
		Assert.All(Object.FindObjectsOfType<ZoneExclusive>(), beacon => Assert.True(beacon.target.activeSelf));
		Assert.All(Object.FindObjectsOfType<ZoneChangeTargeted>(), station => Assert.NotEqual(Color.red, station.renderer.materials[0].color));
		Assert.All(Object.FindObjectsOfType<ZoneChange>(), dust => Assert.Equal(Color.white, dust.renderer.materials[0].color));

		// A zone bought in the store, as StorePromotion hands it on.
		Player.getCurrent().setCurrentZone("inferno");
		GameSceneController gs = GameSceneController.find();
		// The backdrop is replaced directly, as the store path does. The fade starts below half
		// alpha and is fully opaque after 1.5 seconds.
		gs.backgroundController.replaceBackground(Player.getCurrent().getCurrentZone());
		Engine.step();
		FadeIn fade = Object.FindObjectsOfType<FadeIn>()[0];
		Assert.True(fade.renderer.materials[0].color.a < 0.5f);
		Engine.run(1.5f);
		Assert.Equal(1f, fade.renderer.materials[0].color.a);

		// Segments and clutter made after the change come in the new zone too.
		Object.FindObjectsOfType<StartButton>()[0].SendMessage("OnClick");
		for (int frame = 0; frame < 60 * 20; frame++)
		{
			GameState.health = GameState.maxHealth;
			Engine.step();
		}
		Assert.NotEmpty(Object.FindObjectsOfType<ZoneChangeTargeted>());
		Assert.All(Object.FindObjectsOfType<ZoneExclusive>(), beacon => Assert.False(beacon.target.activeSelf));
		Assert.All(Object.FindObjectsOfType<ZoneChangeTargeted>(), station => Assert.Equal(Color.red, station.renderer.materials[0].color));
		Assert.All(Object.FindObjectsOfType<ZoneChange>(), dust => Assert.Equal(new Color(1, 0.5f, 0), dust.renderer.materials[0].color));
		Assert.Empty(Engine.errors);
	}

	[Fact]
	public void laneReservationsKeepTheSafeRouteOpen()
	{
		LaneTracker lane = new LaneTracker("lane 0");
		// Safe spans may overlap each other, but Blocked may not overlap Safe. Spans that only
		// share an end, here at 10, do not count.
		lane.occupy(LaneTracker.EntryType.Safe, 0, 10, "waypoint");
		Assert.True(lane.check(LaneTracker.EntryType.Safe, 5, 15));
		Assert.False(lane.check(LaneTracker.EntryType.Blocked, 5, 15));
		// Spans that only touch do not overlap.
		Assert.True(lane.check(LaneTracker.EntryType.Blocked, 10, 20));
		lane.occupy(LaneTracker.EntryType.Blocked, 10, 20, "Asteroid");
		// With Blocked 10 to 20 held, both Safe 15 to 25 and Blocked 19 to 30 overlap it and fail,
		// so Blocked conflicts with Blocked too. Safe 20 to 30 only touches the end and passes.
		Assert.False(lane.check(LaneTracker.EntryType.Safe, 15, 25));
		Assert.False(lane.check(LaneTracker.EntryType.Blocked, 19, 30));
		Assert.True(lane.check(LaneTracker.EntryType.Safe, 20, 30));
	}

	[Fact]
	public void workersTrailTheOneTheyFollowAndPickByWeight()
	{
		WaypointWorker route = new WaypointWorker();
		ClutterWorker clutter = new ClutterWorker(route);
		// A worker may update only to a distance past its own. The clutter worker must also stay
		// behind the route worker it follows: at 39 it may advance, but at 40, level with the
		// route, it is refused even toward 100.
		route.distance = 40;
		clutter.distance = 39;
		Assert.True(route.CanUpdate(100));
		Assert.False(route.CanUpdate(40));
		Assert.True(clutter.CanUpdate(100));
		Assert.False(clutter.CanUpdate(39));
		clutter.distance = 40;
		Assert.False(clutter.CanUpdate(100));

		TestGame.restart();
		Obstacle never = new GameObject("never").AddComponent<Obstacle>();
		// A weight of 0 is never drawn. Heavy has weight 3 and light keeps its default, and 4000
		// draws must give heavy between 2.5 and 3.5 times light's count.
		never.spawnWeight = 0;
		Obstacle light = new GameObject("light").AddComponent<Obstacle>();
		Obstacle heavy = new GameObject("heavy").AddComponent<Obstacle>();
		heavy.spawnWeight = 3;
		Dictionary<Obstacle, int> picks = new Dictionary<Obstacle, int> { { never, 0 }, { light, 0 }, { heavy, 0 } };
		for (int i = 0; i < 4000; i++)
		{
			picks[GeneratorWorker.getWeighted(new Obstacle[] { never, light, heavy })]++;
		}
		Assert.Equal(0, picks[never]);
		Assert.InRange(picks[heavy] / (float)picks[light], 2.5f, 3.5f);
	}

	[Fact]
	public void scheduledObstaclesComeWhenDueUntilTheDailyLimit()
	{
		TestGame.restart();
		GameObject ship = new GameObject("DailyRewardShip");
		Obstacle scheduled = ship.AddComponent<Obstacle>();
		DailyRewardShip daily = ship.AddComponent<DailyRewardShip>();
		// Min and max of 100 make the due distance exact. The daily counter starts at 1, against a
		// limit of 3.
		daily.distanceMin = 100;
		daily.distanceMax = 100;
		daily.counterName = "daily_bonus";
		daily.limitAmount = 3;
		Player.getCurrent().setDailyCounter("daily_bonus", 1);
		ObstacleScheduler scheduler = new GameObject("Scheduler").AddComponent<ObstacleScheduler>();
		scheduler.scheduledObstacles = new Obstacle[] { scheduled };
		Engine.step();

		Assert.Empty(scheduler.getReadyObstacles(99));
		Assert.Equal(new[] { scheduled }, scheduler.getReadyObstacles(100));
		// Other obstacles' spawns are not counted.
		scheduler.registerSpawn(new GameObject("Rock").AddComponent<Obstacle>().gameObject, 100);
		Assert.Single(scheduler.getReadyObstacles(100));
		// Spawning the scheduled ship at 100 makes it due again only at 200: not at 199, but at
		// 200.
		scheduler.registerSpawn(ship, 100);
		Assert.Empty(scheduler.getReadyObstacles(199));
		Assert.Single(scheduler.getReadyObstacles(200));
		// Two spawns and the one earlier today reach the limit.
		scheduler.registerSpawn(ship, 200);
		Assert.Empty(scheduler.getReadyObstacles(10000));
	}

	[Fact]
	public void eachMissionQueuesItsGroupsAndMovesTheSectorOn()
	{
		TestGame.boot();
		GameSceneController gs = GameSceneController.find();
		SegmentGenerator generator = gs.segmentController.getGenerator();
		List<int> missions = new List<int>();
		List<int> sectors = new List<int>();
		// Forty segments are taken straight from the generator. For each, the test records the
		// mission and sector being generated and checks the segment is valid for that sector.
		for (int i = 0; i < 40; i++)
		{
			Segment segment = generator.nextSegment();
			int sector = gs.sectorController.getGeneratingSector();
			Assert.True(segment.validForDifficulty(sector), segment.id + " in sector " + sector);
			missions.Add(gs.missionController.getGeneratingMisssion());
			sectors.Add(sector);
		}
		// From the first mission queued here: all of its groups' segments, then the next mission in
		// the next sector (one mission a sector).
		int start = missions.IndexOf(missions[0] + 1);
		int end = start;
		// The loop stops at the last mission that has a successor in the list, because the final
		// one may be cut off at 40.
		for (int m = missions[start]; missions.LastIndexOf(m + 1) >= 0; m++)
		{
			int count = 0;
			foreach (SegmentGroup group in gs.missionController.getMission(m).segmentGroups)
			{
				count += group.count;
			}
			Assert.Equal(count, missions.LastIndexOf(m) - missions.IndexOf(m) + 1);
			Assert.Equal(sectors[missions.IndexOf(m)] + 1, sectors[missions.IndexOf(m + 1)]);
			end = missions.IndexOf(m + 1);
		}
		Assert.True(sectors[end] >= 3);

		// Only the group's segments valid for the sector are drawn.
		SegmentGroup mixed = new SegmentGroup(new JSONObject("{\"segments\": [\"seg1\", \"seg3\"], \"count\": 1}"));
		HashSet<string> early = new HashSet<string>();
		HashSet<string> late = new HashSet<string>();
		for (int i = 0; i < 20; i++)
		{
			early.Add(mixed.pickSegment(1).id);
			late.Add(mixed.pickSegment(2).id);
		}
		Assert.Equal(new HashSet<string> { "seg1" }, early);
		Assert.Equal(new HashSet<string> { "seg1", "seg3" }, late);
	}

	[Fact]
	public void blockoutsKeepTheRouteInTheirClearLanes()
	{
		TestGame.boot();
		MasterPath path = GameSceneController.find().segmentController.getTravelingPath();
		ObstacleGenerator generator = path.generator;
		// Segment3 runs for 3 seconds so its blockouts are placed, and the last one found is the
		// one measured.
		Application.LoadLevelAdditive("Segment3");
		Engine.run(3);
		BlockoutSegment[] wrecks = Object.FindObjectsOfType<BlockoutSegment>();
		BlockoutSegment wreck = wrecks[wrecks.Length - 1];
		// Each end marker is mapped to its closest point on the path and then to a distance. This
		// gives the blockout's span along the route, about 20.
		float begin = path.path.ConvertNormalizedParameterToDistance(path.path.GetClosestPointParam(wreck.start.transform.position, 5, 0, 1, 0.01f));
		float end = path.path.ConvertNormalizedParameterToDistance(path.path.GetClosestPointParam(wreck.end.transform.position, 5, 0, 1, 0.01f));
		Assert.InRange(end - begin, 19, 21);
		// Over that span, lanes 1 to 4 refuse Safe and lane 0 refuses Blocked, so the route is
		// kept in lane 0. The pickup lane is closed there as well.
		for (int lane = 1; lane < 5; lane++)
		{
			Assert.False(generator.getLaneTracker(lane).check(LaneTracker.EntryType.Safe, begin, end));
		}
		Assert.False(generator.getLaneTracker(0).check(LaneTracker.EntryType.Blocked, begin, end));
		Assert.False(generator.getPickupTracker().check(LaneTracker.EntryType.Safe, begin, end));
		Assert.True(generator.getWaypoint(generator.getWaypointCount() - 1).distance > end);
		// Each waypoint pair whose span overlaps the blockout must end in lane 0.
		for (int i = 1; i < generator.getWaypointCount(); i++)
		{
			if (generator.getWaypoint(i - 1).distance < end && generator.getWaypoint(i).distance > begin)
			{
				Assert.Equal(0, generator.getWaypoint(i).lane);
			}
		}
	}
}

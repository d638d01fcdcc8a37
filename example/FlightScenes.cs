/*
 * Builds the flight scenes in code and registers them with Engine under the names the game loads.
 * "Main" puts the game's controllers on one GameController object and gives them one five-lane
 * layout, the master path with its obstacle generator and default config, the scheduled friend and
 * daily reward ships, and a copy of the player template. Each segment scene gets a LevelSegment
 * whose Path child holds the spline and a GeneratorConfig, and hangs its props from that Path. The
 * template builders (template, destructable, crate, cargoShip) feed obstacleSet and the ship
 * builders, and the GameLoad scene calls prefabDefines to hand the finished set on.
 */
using UnityEngine;

// "Main", the flight scene (the game's controllers, a lane layout, the master path with its obstacle
// generator, the player), and the segment scenes that the segment data names. Blank placeholders:
// obstacles are templates (Engine.prefab) with a box collider and one plain material.
public static class FlightScenes
{
	public static void register()
	{
		Engine.registerScene("Main", main);
		// A straight stretch with a beacon that shows only in the first zone.
		Engine.registerScene("Segment1", delegate {
			// segment returns the Path child, not the LevelSegment root, so the beacon becomes a
			// child of the path.
			GameObject path = segment("Segment1", new Vector3(0, 0, 0), new Vector3(0, 0, 30), new Vector3(0, 0, 60));
			GameObject beacon = placeholder("Beacon", path.transform, new Vector3(8, 0, 30));
			beacon.AddComponent<FadeIn>();
			// The Light target is parented under the beacon, 2 units above it in world space, so
			// it moves with the beacon.
			ZoneExclusive exclusive = beacon.AddComponent<ZoneExclusive>();
			exclusive.zone = 1;
			exclusive.target = placeholder("Light", beacon.transform, new Vector3(8, 2, 30));
		});
		// A bend with a station coloured by zone.
		Engine.registerScene("Segment2", delegate {
			// Runs straight for 25 units, then bends out to x 20 by z 70.
			GameObject path = segment("Segment2", new Vector3(0, 0, 0), new Vector3(0, 0, 25), new Vector3(10, 0, 50), new Vector3(20, 0, 70));
			// index 0 is paired with red, and placeholder gave the station's renderer exactly one
			// material, so index 0 is the only slot.
			ZoneChangeTargeted station = placeholder("Station", path.transform, new Vector3(-10, 0, 30)).AddComponent<ZoneChangeTargeted>();
			station.zone = 2;
			station.indexes = new int[] { 0 };
			station.colours = new Color[] { Color.red };
		});
		// A wreck that blocks the outer lanes halfway along; pickups keep out of it. An enemy ship waits
		// at its start.
		Engine.registerScene("Segment3", delegate {
			GameObject path = segment("Segment3", new Vector3(0, 0, 0), new Vector3(0, 0, 40), new Vector3(0, 0, 80));
			// The Wreck goes under the path, and its start and end markers at world z 30 and 50
			// bound a 20-unit stretch.
			BlockoutSegment blockout = new GameObject("Wreck").AddComponent<BlockoutSegment>();
			blockout.transform.parent = path.transform;
			blockout.start = placeholder("WreckStart", blockout.transform, new Vector3(0, 0, 30));
			blockout.end = placeholder("WreckEnd", blockout.transform, new Vector3(0, 0, 50));
			// Lanes 1 to 4 are the arms of the plus layout built in main, and lane 0 is its centre
			// at Vector3.zero.
			blockout.blockedLanes = new int[] { 1, 2, 3, 4 };
			blockout.clearLanes = new int[] { 0 };
			blockout.allowPickups = false;
			// GetComponent finds the config because segment added it to the same Path object it
			// returned.
			path.GetComponent<GeneratorConfig>().coinsOnlyOnPath = true;
			enemyShip(path.transform);
		});
	}

	/// <summary>
	/// Every controller is added to the one tagged object, and the scene controller keeps each by
	/// reference, so they share the object's lifetime.
	/// </summary>
	static void main()
	{
		GameObject game = new GameObject("GameController");
		game.tag = "GameController";
		GameSceneController gs = game.AddComponent<GameSceneController>();
		gs.missionController = game.AddComponent<MissionController>();
		gs.sectorController = game.AddComponent<SectorController>();
		gs.segmentController = game.AddComponent<SegmentController>();
		gs.obstacleScheduler = game.AddComponent<ObstacleScheduler>();
		gs.backgroundController = game.AddComponent<BackgroundController>();
		// Each Prefabs call builds a new template, so the music and the dialog belong to this
		// scene alone.
		gs.inGameMusic = Prefabs.music();
		gs.continueDialog = Prefabs.continueDialog();
		// A plus of five lanes turning a quarter at a time.
		LaneLayout layout = new GameObject("LaneLayout").AddComponent<LaneLayout>();
		layout.transform.parent = game.transform;
		// Each arm is 3 units from the centre, in the plane across the path.
		layout.lanes = new Vector3[] { Vector3.zero, new Vector3(0, 3, 0), new Vector3(3, 0, 0), new Vector3(0, -3, 0), new Vector3(-3, 0, 0) };
		// The eight pairs link the centre to each arm (four pairs) and each arm to the next round
		// the ring (four pairs).
		layout.adjacencies = new Vector2[] { new Vector2(0, 1), new Vector2(0, 2), new Vector2(0, 3), new Vector2(0, 4), new Vector2(1, 2), new Vector2(2, 3), new Vector2(3, 4), new Vector2(4, 1) };
		// Lane i moves to lane rotation[i], so the centre stays put: up (1) goes to right (2),
		// right to down (3), down to left (4) and left back to up.
		layout.rotation = new int[] { 0, 2, 3, 4, 1 };
		gs.laneLayouts = new LaneLayout[] { layout };

		GameObject pathObject = new GameObject("MasterPath");
		MasterPath master = pathObject.AddComponent<MasterPath>();
		master.path = pathObject.AddComponent<Spline>();
		master.generator = pathObject.AddComponent<ObstacleGenerator>();
		master.generator.path = master;
		// BackgroundController.newBackdrop writes the player's zone into this config, because it
		// covers the stretches no segment covers.
		GeneratorConfig conf = new GameObject("DefaultConfig").AddComponent<GeneratorConfig>();
		conf.transform.parent = pathObject.transform;
		master.generator.defaultConf = conf;
		// The same master goes to both controllers; AutoTrigger finds the path through the segment
		// controller when it has none of its own.
		gs.segmentController.travelingPath = master;
		gs.backgroundController.path = master;
		gs.obstacleScheduler.scheduledObstacles = new Obstacle[] { friendShip(), dailyRewardShip() };

		// player() builds a fresh template and this clones it, so the ship in play is the copy.
		Object.Instantiate(Prefabs.player());
	}

	// The prefabs the game's code reaches as constants; the first scene holds them, so they are there
	// while the game loads.
	public static void prefabDefines()
	{
		PrefabDefines defines = new GameObject("PrefabDefines").AddComponent<PrefabDefines>();
		defines.powerups = Prefabs.powerups();
		// One call builds the asteroid, mine, meteor, coin, crate and dust templates together.
		defines.defaultObstacles = obstacleSet();
		defines.scoreWidget = Prefabs.scoreWidget();
		defines.destructableHealthBar = Prefabs.healthBar();
		defines.crewDialog = Prefabs.crewDialog();
		defines.impulseBuyDialog = Prefabs.impulseBuyDialog();
		defines.okDialog = Prefabs.okDialog();
		defines.rateUsDialog = Prefabs.rateUsDialog();
		defines.facebookDialog = Prefabs.facebookDialog();
		defines.videoRewardDialog = Prefabs.videoRewardDialog();
	}

	// A segment scene: its LevelSegment, and a path through the nodes that carries the config.
	static GameObject segment(string name, params Vector3[] nodes)
	{
		// The segment root and its Path child are separate objects; only the Path carries the
		// spline and the config.
		LevelSegment segment = new GameObject(name).AddComponent<LevelSegment>();
		GameObject path = new GameObject("Path");
		path.transform.parent = segment.transform;
		segment.path = path.AddComponent<Spline>();
		foreach (Vector3 node in nodes)
		{
			// Nodes are added in argument order, and each position is set in world space after the
			// node is made.
			segment.path.AddSplineNode().transform.position = node;
		}
		segment.generatorConfig = path.AddComponent<GeneratorConfig>();
		return path;
	}

	static GameObject placeholder(string name, Transform parent, Vector3 position)
	{
		GameObject go = new GameObject(name);
		go.transform.parent = parent;
		// The position is set after parenting, so it is a world position, not an offset from the
		// parent; a Light at (8,2,30) under a beacon at (8,0,30) ends up 2 units above it.
		go.transform.position = position;
		go.AddComponent<MeshRenderer>().materials = new Material[] { new Material() };
		return go;
	}

	// A pooled template with a collider and a plain material.
	static T template<T>(string name) where T : Component
	{
		// Prefabs.pooled names the pool after the template, so each template here has its own
		// pool.
		GameObject go = Prefabs.pooled(name).gameObject;
		go.AddComponent<BoxCollider>().size = new Vector3(2, 2, 2);
		go.AddComponent<MeshRenderer>().materials = new Material[] { new Material() };
		// T is added last, on the object that already has the collider and renderer, so callers
		// can reach those with GetComponent.
		return go.AddComponent<T>();
	}

	static ObstacleSet obstacleSet()
	{
		ObstacleSet set = Engine.prefab("ObstacleSet").AddComponent<ObstacleSet>();
		// Only the asteroid sets spawnWeight (3); the mine and meteor keep their default.
		set.obstacles = new Obstacle[] { asteroid(), mine(), meteor() };
		Obstacle coin = template<Obstacle>("Coin");
		Pickup pickup = coin.gameObject.AddComponent<Pickup>();
		pickup.scoreValue = 10;
		pickup.powerupId = string.Empty;
		coin.gameObject.AddComponent<SimpleSpinning>().yRotationSpeed = 90;
		set.scorePickups = new Obstacle[] { coin };
		set.cargoCrates = new Obstacle[] { crate("Crate", false) };
		// Dust is spaced between 8 and 20 units apart, and its ZoneChange turns it orange (1, 0.5,
		// 0) in zone 2.
		Clutter dust = template<Clutter>("Dust");
		dust.minDistance = 8;
		dust.maxDistance = 20;
		ZoneChange colour = dust.gameObject.AddComponent<ZoneChange>();
		colour.zone = 2;
		colour.colours = new Color[] { new Color(1, 0.5f, 0) };
		set.clutter = new Clutter[] { dust };
		set.cluttetChance = 0.5f;
		set.clutterVariance = 3;
		return set;
	}

	static Obstacle asteroid()
	{
		Obstacle asteroid = template<Obstacle>("Asteroid");
		Destructable rock = destructable(asteroid, CounterJob.Type.destroy_asteroids);
		rock.score = 50;
		rock.powerupChance = 0.1f;
		asteroid.gameObject.AddComponent<SimpleSpinning>().xRotationSpeed = 30;
		// Set after destructable, which works on the same object.
		asteroid.spawnWeight = 3;
		return asteroid;
	}

	static Obstacle mine()
	{
		Obstacle mine = template<Obstacle>("Mine");
		mine.gameObject.AddComponent<ProxyMine>().explosion = Prefabs.explosion();
		// AutoTrigger broadcasts Trigger once the path distance plus 30 reaches the mine's
		// distance; a mine placed at 500 fires when the ship passes 470.
		mine.gameObject.AddComponent<AutoTrigger>();
		destructable(mine, CounterJob.Type.destroy_mines);
		return mine;
	}

	static Obstacle meteor()
	{
		Obstacle meteor = template<Obstacle>("Meteor");
		meteor.gameObject.AddComponent<Meteor>();
		meteor.gameObject.AddComponent<AutoTrigger>();
		destructable(meteor, CounterJob.Type.destroy_asteroids);
		// Unlike the asteroid, the meteor sets leadBuffer (10).
		meteor.leadBuffer = 10;
		return meteor;
	}

	static Destructable destructable(Obstacle obstacle, CounterJob.Type creditJob)
	{
		// Each call makes its own explosion template, and gives an empty debris array rather than
		// null.
		Destructable destructable = obstacle.gameObject.AddComponent<Destructable>();
		destructable.destroyEffect = Prefabs.explosion();
		destructable.debris = new Obstacle[0];
		destructable.creditJob = creditJob;
		return destructable;
	}

	static Obstacle crate(string name, bool premium)
	{
		// Built as a pooled template, so its PooledObject is what cargo carriers hold.
		CargoCrate crate = template<CargoCrate>(name);
		crate.minValue = 10;
		crate.premium = premium;
		crate.dailyCounter = string.Empty;
		// placeholder takes world coordinates, so the halo sits at the origin, where the template
		// itself was made.
		crate.halo = placeholder("Halo", crate.transform, Vector3.zero);
		CargoSellEffect sell = Engine.prefab("SellEffect").AddComponent<CargoSellEffect>();
		// The effect holds its own contents and is its own widget target. CargoHolder.sell copies
		// it and sets contentAmount before the copy's Start runs.
		sell.contentsHolder = sell.gameObject;
		sell.contents = Engine.prefab("Credit");
		sell.contentValue = 5;
		sell.scoreWidget = Prefabs.scoreWidget();
		sell.widgetTarget = sell.gameObject;
		crate.sellEffect = sell;
		// Callers get the Obstacle; the CargoCrate on the same object is reached with
		// GetComponent, as dailyRewardShip does.
		return crate.gameObject.AddComponent<Obstacle>();
	}

	// A ship that carries a crate: its model comes from the loader, the crate is made when it spawns.
	static T cargoShip<T>(string name, Obstacle cargo) where T : ScheduledObstacle
	{
		Obstacle ship = template<Obstacle>(name);
		// The ship mesh is a separate template, reached only through the loader and the carrier.
		ShipMesh mesh = Engine.prefab("ShipMesh").AddComponent<ShipMesh>();
		mesh.cargoPickup = placeholder("CargoPickup", mesh.transform, new Vector3(0, -1, 0));
		ShipMeshLoader loader = ship.gameObject.AddComponent<ShipMeshLoader>();
		loader.ship = mesh;
		CargoCarrier carrier = ship.gameObject.AddComponent<CargoCarrier>();
		carrier.shipLoader = loader;
		// The carrier holds the crate's pool entry, not the crate itself.
		carrier.cargo = cargo.GetComponent<PooledObject>();
		carrier.delayedPoulation = true;
		destructable(ship, CounterJob.Type.destroy_ships);
		// T goes on the ship object, so FriendShip and DailyRewardShip can fetch the carrier and
		// Destructable from their own object.
		return ship.gameObject.AddComponent<T>();
	}

	// An enemy ship that flies in from the side along its intro path when the ship comes near, then
	// keeps ahead of it; its model weaves between the lanes and fires back at the ship.
	static void enemyShip(Transform parent)
	{
		Spline intro = new GameObject("IntroPath").AddComponent<Spline>();
		intro.transform.parent = parent;
		// The intro starts up and to the side, at (9,6,0), and ends on the path centre 20 units
		// ahead.
		intro.AddSplineNode().transform.position = new Vector3(9, 6, 0);
		intro.AddSplineNode().transform.position = new Vector3(0, 0, 20);
		EnemyShip ship = new GameObject("EnemyShip").AddComponent<EnemyShip>();
		ship.transform.parent = intro.transform;
		ship.transform.position = new Vector3(9, 6, 0);
		ship.gameObject.AddComponent<AutoTrigger>();
		ship.pathFollower = ship.gameObject.AddComponent<PathFollower>();
		ship.pathFollower.path = intro;
		// The follower holds the intro path but starts stopped.
		ship.pathFollower.moving = false;
		ship.pathFollower.noCleanup = true;
		// Given the ship's own world position, the model sits exactly on the ship.
		GameObject model = placeholder("Model", ship.transform, ship.transform.position);
		ship.waypointFollower = model.AddComponent<WaypointFollower>();
		model.AddComponent<BoxCollider>().size = new Vector3(2, 2, 2);
		// The collider, Obstacle and Destructable go on the model, not the ship root, so the model
		// is what can be hit.
		ship.destructable = destructable(model.AddComponent<Obstacle>(), CounterJob.Type.destroy_ships);
		ship.destructable.health = new float[] { 2 };
		ship.destructable.score = 200;
		EnemyProjectile shot = template<EnemyProjectile>("EnemyShot");
		// The shot template also gets an Obstacle; the weapon takes its pool entry to fire copies.
		shot.gameObject.AddComponent<Obstacle>();
		shot.hitEffect = Prefabs.explosion();
		model.AddComponent<EnemyWeapon>().projectile = shot.GetComponent<PooledObject>();
	}

	static Obstacle friendShip()
	{
		Obstacle cargo = crate("FriendCrate", false);
		FriendShip friend = cargoShip<FriendShip>("FriendShip", cargo);
		// The same crate template serves both as the carrier's cargo and as the ship's crate list.
		friend.cargoCrates = new PooledObject[] { cargo.GetComponent<PooledObject>() };
		friend.cargoCarrier = friend.GetComponent<CargoCarrier>();
		friend.destructable = friend.GetComponent<Destructable>();
		friend.healthBar = Prefabs.healthBar();
		return friend.GetComponent<Obstacle>();
	}

	static Obstacle dailyRewardShip()
	{
		Obstacle cargo = crate("DailyCrate", true);
		// The crate's dailyCounter and the ship's counterName both name "daily_bonus"; they have
		// to be changed together to keep pointing at one counter.
		cargo.GetComponent<CargoCrate>().dailyCounter = "daily_bonus";
		DailyRewardShip daily = cargoShip<DailyRewardShip>("DailyRewardShip", cargo);
		// The ship's distance range is 300 to 600.
		daily.distanceMin = 300;
		daily.distanceMax = 600;
		daily.counterName = "daily_bonus";
		return daily.GetComponent<Obstacle>();
	}
}

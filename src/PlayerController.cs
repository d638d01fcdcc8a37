using UnityEngine;

/// <summary>
/// The player: its PathFollower carries it along the master path while the ship keeps to a lane of
/// the current layout, changed by swipes. When the ship is destroyed the flight's results are kept.
/// </summary>
public class PlayerController : MonoBehaviour {
	
	private const string FLIGHT_COUNT = "flight_count";
	
	public static Vector3 lastRecordedLocation;
	
	public SpaceshipController spaceship;
	public float laneChangeSpeed = 20f;
	
	private PathFollower follower;
	private LaneLayout lanes;
	private int lane;
	
	void Awake() {
		follower = GetComponent<PathFollower>();
	}
	
	// Update is called once per frame
	void Update() {
		if(!GameState.preflight) {
			GameState.distance = follower.getDistance();
			GameState.tickPowerups(Time.deltaTime);
		}
		lastRecordedLocation = transform.position;
		
		if(lanes != null) {
			spaceship.transform.localPosition = Vector3.MoveTowards(spaceship.transform.localPosition, lanes.LanePosition(lane), laneChangeSpeed * Time.deltaTime);
		}
	}
	
	// The ship starts in the layout's default lane.
	public void setLanes(LaneLayout layout) {
		lanes = layout;
		lane = layout.GetDefaultLane();
		spaceship.transform.localPosition = layout.LanePosition(lane);
	}
	
	// Sent by TouchControls.
	void Swipe(float angle) {
		if(lanes != null) {
			lane = lanes.GetLaneInDirection(angle, lane);
		}
	}
	
	void FlightStart() {
		MasterPath path = GameSceneController.find().segmentController.getTravelingPath();
		follower.masterPath = path;
		follower.notifyPath = true;
		follower.setPath(path.getPath());
		setControls(true);
	}
	
	void ShipDisabled() {
		setControls(false);
	}
	
	void ShipRestored() {
		setControls(true);
	}
	
	/// <summary>
	/// The flight is over: the hold is sold, the coins paid as credits, and the score and distance
	/// go to the player's records, the leaderboard and the active jobs.
	/// </summary>
	void ShipDestroyed() {
		CargoHolder.sell();
		
		Player p = Player.getCurrent();
		int score = GameState.getScore();
		int distance = (int)GameState.distance;
		
		p.setCounter(FLIGHT_COUNT, p.getCounter(FLIGHT_COUNT) + 1);
		p.markLastFlightTime();
		Economy.addCredits(p, GameState.getCoinsFinal(), "flight", "flight");
		if(score > p.getHighScore()) {
			p.setHighScore(score);
		}
		if(score > p.getThisWeekHighScore()) {
			p.setThisWeekHighScore(score);
		}
		if(distance > p.getFarthestDistance()) {
			p.setFarthestDistance(distance);
		}
		p.addDistance(GameState.distance);
		
		if(GlobalState.leaderboardManager != null) {
			GlobalState.leaderboardManager.logScore(score);
			GlobalState.leaderboardManager.logDistance(distance);
		}
		
		foreach(string id in Job.playerActiveJobs(p)) {
			if(id != string.Empty) {
				Job job = Job.get(id);
				job.playerUpdate(p);
				job.playerTryComplete(p);
			}
		}
		
		Track.instance.flightComplete(score, GameState.getCoinsFinal(), GameState.getCoins(), GameState.sector, distance);
	}
	
	private void setControls(bool on) {
		TouchControls.swipeEnabled = on;
		Weapon.shootingEnabled = on;
	}
}

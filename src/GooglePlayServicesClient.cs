/*
 * Connects achievements and a secondary leaderboard to Google Play Games through Prime31. The
 * constructor subscribes to authentication events, initializes the service, and signs in
 * automatically unless a sign-in failure was recorded in the player's unlock flags. Score
 * submission and the UI calls are skipped while not signed in. The static helpers let UI code
 * check or change the sign-in state without an instance.
 */
using UnityEngine;
using Prime31;

public class GooglePlayServicesClient : IAchievementsClient ,ISecondaryLeaderboard {
	private const string LEADERBOARD_SCORE_ID = "YOUR_SCORE_LEADERBOARD_ID"; 
	private const string LEADERBOARD_DISTANCE_ID = "YOUR_DISTANCE_LEADERBOARD_ID";
	private const string PLAYSERVICES_CONNECT_FLAG = "playservices_connected";
	/// <summary>
	/// Once authFail sets this, the constructor skips automatic sign-in, and sign-in then starts
	/// only through connect.
	/// </summary>
	private const string PLAYSERVICES_CONNECT_FAIL_FLAG = "playservices_connection_refused";

	public GooglePlayServicesClient(){
		GPGManager.authenticationSucceededEvent += authSuccess;
		GPGManager.authenticationFailedEvent += authFail;
		GPGManager.licenseCheckFailedEvent += otherErr;
		PlayGameServices.init("YOUR_GOOGLE_PLAY_GAMES_CLIENT_ID", false, true, true);
		PlayGameServices.enableDebugLog(true);
		Player player = Player.getCurrent();
		if(!player.checkUnlock(PLAYSERVICES_CONNECT_FAIL_FLAG)){
			connect();
		}
	}

	/// <summary>
	/// The connected flag is recorded only if the service confirms the sign-in.
	/// </summary>
	private void authSuccess(string user_id){
		Debug.Log("Auth Success " + user_id);
		if(isConnected()){
			Player player = Player.getCurrent();
			player.setUnlock(PLAYSERVICES_CONNECT_FLAG, true);
		}
	}

	private void authFail(string str){
		Player player = Player.getCurrent();
		player.setUnlock(PLAYSERVICES_CONNECT_FAIL_FLAG, true);
		Debug.Log("Auth Fail " + str);
	}

	private void otherErr(){
		Debug.Log("Other Err");
	}

	/// <summary>
	/// A score logged while signed out is dropped, not queued.
	/// </summary>
	public void logScore(int amount){
		if(isConnected()){
			Debug.Log("GPLAY: Log Score " + amount);
			PlayGameServices.submitScore(LEADERBOARD_SCORE_ID, amount);
		}
	}

	public void logDistance(int amount){
		if(isConnected()){
			Debug.Log("GPLAY: Log Distance " + amount);
			PlayGameServices.submitScore(LEADERBOARD_DISTANCE_ID, amount);
		}
	}

	public static bool isConnected(){
		return PlayGameServices.isSignedIn();
	}

	public static void connect(){
		Debug.Log("GPLAY: Instructed to Connecting");
		if(!isConnected()){
			Debug.Log("GPLAY: Connecting");
			PlayGameServices.authenticate();
		}
	}

	public static void showLeaderboards(){
		Debug.Log("GPLAY: Instructed To Showing Leaderboard");
		if(isConnected()){
			Debug.Log("GPLAY: Showing Leaderboard");
			PlayGameServices.showLeaderboards();
		}
	}

	public static void showCheevos(){
		Debug.Log("GPLAY: Instructed To Showing Cheevos");
		if(isConnected()){
			Debug.Log("GPLAY: Showing Cheevos");
			PlayGameServices.showAchievements();
		}
	}

	public static void logOut(){
		Debug.Log("GPLAY: Instructed To Sign Out");
		if(isConnected()){
			Debug.Log("GPLAY: Signing Out");
			PlayGameServices.signOut();
		}
	}

	public bool canUnlockAchievement(){
		return(isConnected());
	}

	/// <summary>
	/// Does not check sign-in itself; canUnlockAchievement reports that state.
	/// </summary>
	public void unlockAchievement(Achievement cheevo){
		PlayGameServices.unlockAchievement(cheevo.androidId, true);
	}
}

/*
 * Analytics client that only writes each event name to the Unity console. Arguments are ignored
 * except the menu name and purchase stage. The instance property creates a Track lazily and stores
 * it in GlobalState.track.
 */
using UnityEngine;

public class Track: IAnalyticsClient{

	/// <summary>
	/// Returns whatever IAnalyticsClient GlobalState.track holds, so a client placed there earlier
	/// is used instead of a new Track.
	/// </summary>
	public static IAnalyticsClient instance{get{
			if(GlobalState.track == null){
				GlobalState.track = new Track();
			}
			return(GlobalState.track);
		}}

	public Track(){
	}
	
	public void flightStart(string tutorial){
		Debug.Log("Track: flightStart");
	}

	public void flightComplete(int score, int coins, int coinsBase, int sector, int distance){
		Debug.Log("Track: FlightComplete");
	}

	public void flightEnd(){
		Debug.Log("Track: endFlight");
	}
	
	public void spendPremium(int amount, string packageType, string purchase){
		Debug.Log("Track: SpendPremium");
	}

	public void spendCoins(int amount, string packageType, string purchase){
		Debug.Log("Track: SpendCoins");
	}
	
	public void addPremium(int amount, string source, string package){
		Debug.Log("Track: addPremium");
	}

	public void addCoins(int amount, string source, string package){
		Debug.Log("Track: addCoins");
	}
	
	public void buyStorePackage(string package){
		Debug.Log("Track: buyStorePackage");
	}
	
	public void crewLevel(string crewId, string level){
		Debug.Log("Track: crewLevel");
	}
	
	public void jobComplete(string jobId, string result){
		Debug.Log("Track: jobComplete");
	}
	
	public void tutorialStart(string tutorial){
		Debug.Log("Track: triggerTutorial");
	}
	
	public void tutorialComplete(string tutorial){
		Debug.Log("Track: tutorialComplete");
	}
	
	public void visitMenu(string menuName){
		Debug.Log("Track: visitMenu " + menuName);
	}
	
	public void clickPromo(string promoId, string source){
		Debug.Log("Track: clickPromo");
	}
	
	public void socialLogin(string service){
		Debug.Log("Track: socialLogin");
	}
	
	public void buyShip(string ship){
		Debug.Log("Track: buyShip");
	}
	
	public void upgradeShip(string ship, string stat, string level){
		Debug.Log("Track: upgradeShip");
	}
	
	public void hireCrew(string crew){
		Debug.Log("Track: hireCrew");
	}
	
	public void upgradePowerup(string powerup, string level){
		Debug.Log("Track: upgradePowerup");
	}

	/// <summary>
	/// Only the stage is logged; the SKU or error text the store managers pass is dropped.
	/// </summary>
	public void purchase(string stage, string package){
		Debug.Log("Track: purchase " + stage);
	}

	/// <summary>
	/// Called with prefixed codes such as android_purchase_ plus the store's error text.
	/// </summary>
	public void errorLog(string error){
		Debug.Log("Track: error - " + error);
	}
}

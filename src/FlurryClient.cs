/*
 * Sends each IAnalyticsClient event to Flurry, named after its method. One shared helper turns the
 * arguments into a string-keyed parameter map. No event keeps state between calls.
 */
using System.Collections.Generic;
using UnityEngine;

//reports the game's events to Flurry
public class FlurryClient : MonoBehaviour, IAnalyticsClient {

	//name, then pairs of parameter name and value
	private void log(string name, params object[] pairs){
		// Arguments at even indexes are parameter names and the ones after them are values; a
		// repeated name keeps its last value.
		Dictionary<string, string> parameters = new Dictionary<string, string>();
		for(int i = 0; i < pairs.Length; i += 2){
			// The value is concatenated into a string, so numbers are sent as decimal text and a
			// null value becomes an empty string.
			parameters[(string)pairs[i]] = "" + pairs[i + 1];
		}
		Flurry.logEvent(name, parameters);
	}

	public void flightStart(string tutorial){
		log("flightStart", "tutorial", tutorial);
	}

	public void flightComplete(int score, int coins, int coinsBase, int sector, int distance){
		// For example, a flight with score 1200 and 300 coins sends score=1200 and coins=300 among
		// its five parameters.
		log("flightComplete", "score", score, "coins", coins, "coinsBase", coinsBase, "sector", sector, "distance", distance);
	}

	public void flightEnd(){
		// Sent with an empty parameter map.
		log("flightEnd");
	}

	public void spendPremium(int amount, string packageType, string purchase){
		log("spendPremium", "amount", amount, "packageType", packageType, "purchase", purchase);
	}

	public void spendCoins(int amount, string packageType, string purchase){
		log("spendCoins", "amount", amount, "packageType", packageType, "purchase", purchase);
	}

	public void addPremium(int amount, string source, string package){
		log("addPremium", "amount", amount, "source", source, "package", package);
	}

	public void addCoins(int amount, string source, string package){
		log("addCoins", "amount", amount, "source", source, "package", package);
	}

	public void buyStorePackage(string package){
		log("buyStorePackage", "package", package);
	}

	/// <summary>
	/// The level arrives as text and is sent unchanged.
	/// </summary>
	public void crewLevel(string crewId, string level){
		log("crewLevel", "crewId", crewId, "level", level);
	}

	public void jobComplete(string jobId, string result){
		log("jobComplete", "jobId", jobId, "result", result);
	}

	public void buyShip(string ship){
		log("buyShip", "ship", ship);
	}

	public void upgradeShip(string ship, string stat, string level){
		log("upgradeShip", "ship", ship, "stat", stat, "level", level);
	}

	public void hireCrew(string crew){
		log("hireCrew", "crew", crew);
	}

	public void upgradePowerup(string powerup, string level){
		log("upgradePowerup", "powerup", powerup, "level", level);
	}

	public void tutorialStart(string tutorial){
		log("tutorialStart", "tutorial", tutorial);
	}

	public void tutorialComplete(string tutorial){
		log("tutorialComplete", "tutorial", tutorial);
	}

	public void visitMenu(string menuName){
		log("visitMenu", "menuName", menuName);
	}

	public void clickPromo(string promoId, string source){
		log("clickPromo", "promoId", promoId, "source", source);
	}

	public void socialLogin(string service){
		log("socialLogin", "service", service);
	}

	public void purchase(string stage, string package){
		log("purchase", "stage", stage, "package", package);
	}

	public void errorLog(string error){
		log("errorLog", "error", error);
	}
}

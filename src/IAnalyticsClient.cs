/// <summary>
/// Contract for an analytics sink with one method per tracked event: flight start, completion and
/// end, premium and coin spending and earning, store packages, ships, crew, powerups, jobs,
/// tutorials, menu visits, promos, social logins, purchase stages and errors. Crew levels, ship
/// stats, purchase stages and job results arrive as strings, not numbers.
/// </summary>
public interface IAnalyticsClient
{
	void flightStart(string tutorial);
	void flightComplete (int score, int coins, int coinsBase, int sector, int distance);
	void flightEnd ();
	void spendPremium (int amount, string packageType, string purchase);
	void spendCoins (int amount, string packageType, string purchase);
	void addPremium (int amount, string source, string package);
	void addCoins (int amount, string source, string package);
	void buyStorePackage (string package);
	void crewLevel (string crewId, string level);
	void jobComplete (string jobId, string result);
	void buyShip (string ship);
	void upgradeShip (string ship, string stat, string level);
	void hireCrew (string crew);
	void upgradePowerup (string powerup, string level);
	void tutorialStart (string tutorial);
	void tutorialComplete (string tutorial);
	void visitMenu (string menuName);
	void clickPromo (string promoId, string source);
	void socialLogin (string service);
	void purchase (string stage, string package);
	void errorLog (string error);
}

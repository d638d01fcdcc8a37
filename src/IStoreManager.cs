/// <summary>
/// Contract for an in-app store: setup, load state, per-item buyability, buying, cost text,
/// restores.
/// </summary>
public interface IStoreManager {
	void initialize ();
	bool isLoaded ();
	bool canBuy (SaleItem item);
	void buy (SaleItem item);
	string storeName ();
	string getCost (SaleItem item);
	void restorePurchases ();
}

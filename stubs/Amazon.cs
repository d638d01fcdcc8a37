// Stand-in for the Amazon in-app purchasing plugin's item info, as far as KindleStoreManager uses it.
public class AmazonItem {
	public string price = string.Empty;
}

using UnityEngine;

public class NoAdsPromotion : BasePromotion {
	
	public GameObject container;
	
	// Update is called once per frame
	void Update () {
		// With no ad manager present the no-ads offer stays visible.
		container.SetActive(AdManager.instance==null||!AdManager.instance.isPurchaseDisabled());
	}
	
	override public bool canShow()
	{
		return true;
	}
}

using UnityEngine;

/// <summary>
/// Base for store promotions; by default a promotion is always shown.
/// </summary>
public class BasePromotion : MonoBehaviour {
	
	virtual public bool canShow()
	{
		return true;
	}
	
}

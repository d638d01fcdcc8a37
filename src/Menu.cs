using UnityEngine;

/// <summary>
/// The root of a menu scene. Menus load additively over the flight scene, and each one replaces the
/// menu that was up. Tells the loaders which menu is up and shows the dialog queued for it.
/// </summary>
public class Menu : MonoBehaviour {
	
	public static string loadedMenuName = string.Empty;
	public static GenericDialog onLoadDialog;
	
	public string menuName;
	
	void Awake () {
		foreach(Menu menu in FindObjectsOfType<Menu>())
		{
			if(menu!=this)
			{
				Destroy(menu.gameObject);
			}
		}
	}
	
	void Start () {
		loadedMenuName = menuName;
		// Shown once, over whichever menu loads first after it was queued; otherwise the Facebook
		// prompt gets its chance.
		if(onLoadDialog!=null)
		{
			GenericDialog.show(Instantiate(onLoadDialog) as GenericDialog);
			onLoadDialog = null;
		}
		else
		{
			FacebookRewardDialog.tryShow();
		}
	}
}

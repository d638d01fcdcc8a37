using UnityEngine;

/// <summary>
/// Base of every dialog: shown over the UI, and closed by a tap on it or from code.
/// </summary>
public class GenericDialog : MonoBehaviour {
	
	/// <summary>
	/// Puts the dialog on the first UI root, so it shows over the menu or HUD that is up.
	/// </summary>
	public static void show( GenericDialog dialog )
	{
		if(UIRoot.list.Count>0)
		{
			dialog.transform.parent = UIRoot.list[0].transform;
			dialog.transform.localScale = Vector3.one;
		}
		dialog.gameObject.SetActive(true);
	}
	
	public virtual void close()
	{
		Destroy(gameObject);
	}
	
	protected virtual void OnClick()
	{
		close();
	}
}

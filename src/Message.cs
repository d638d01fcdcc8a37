using UnityEngine;

/// <summary>
/// One line of text across the HUD, such as the pause notice.
/// </summary>
public class Message : MonoBehaviour {
	
	private static Message instance;
	
	public UILabel text;
	
	void Awake () {
		instance = this;
		Clear();
	}
	
	public static void Display( string message )
	{
		if(instance!=null)
		{
			instance.text.text = message;
			instance.text.gameObject.SetActive(true);
		}
	}
	
	public static void Clear()
	{
		if(instance!=null)
		{
			instance.text.text = string.Empty;
			instance.text.gameObject.SetActive(false);
		}
	}
}

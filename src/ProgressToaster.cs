using UnityEngine;

/// <summary>
/// A short-lived note of progress towards a goal, such as "3/5".
/// </summary>
public class ProgressToaster : MonoBehaviour {
	
	private static ProgressToaster instance;
	
	public UILabel text;
	public float showTime = 3f;
	private float timeLeft;
	
	void Awake () {
		instance = this;
		text.gameObject.SetActive(false);
	}
	
	void Update () {
		if(timeLeft>0)
		{
			timeLeft -= Time.deltaTime;
			text.gameObject.SetActive(timeLeft>0);
		}
	}
	
	/// <summary>
	/// The id names the goal in the log; with no toaster in the scene only the log shows it.
	/// </summary>
	public static void showProgressToast( string id, string text, int count, int total )
	{
		Debug.Log("Toast "+id+": "+text+" "+count+"/"+total);
		if(instance!=null)
		{
			instance.text.text = text+" "+count+"/"+total;
			instance.text.gameObject.SetActive(true);
			instance.timeLeft = instance.showTime;
		}
	}
}

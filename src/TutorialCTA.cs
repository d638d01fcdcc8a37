/*
 * Counts unfinished tutorials every frame, hides the container when none remain, and shows either
 * the count or a localized call to action.
 */
using UnityEngine;

public class TutorialCTA : MonoBehaviour {
	
	public Tutorials.Hook[] tutorials;	
	public bool showCount;
	public GameObject container;
	public UILabel text;
	
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		int count = 0;		
		foreach(Tutorials.Hook h in tutorials)
		{
			if(!Tutorials.tutorialComplete(Player.getCurrent(),h))
			{
				count++;
			}
		}
		
		container.SetActive (count>0);
		
		text.text = (showCount) ? count.ToString() : Loc.t("tutorial_cta");
		
	}
}

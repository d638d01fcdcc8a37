/*
 * Fills contentsHolder with copies of contents scattered inside a sphere. After widgetDelay
 * seconds it spawns a score widget showing contentAmount and plays the sell sound. Start adds
 * contentAmount of content while populated is false.
 */
using UnityEngine;

public class CargoSellEffect : MonoBehaviour {

	public GameObject contentsHolder;
	public GameObject contents;
	
	public float contentValue = 1f;
	public int contentAmount = 20;
	public float contentRadius = 1f;
	public Vector3 contentScale = Vector3.one;
	
	public ScoreWidget scoreWidget;
	public GameObject widgetTarget;
	
	public float widgetDelay = 1f;
	
	public AudioClip sellSound;
	
	private bool populated = false;
		
	
	
	// Use this for initialization
	void Start () {
		
		if(!populated)
		{		
			addContent(contentAmount);	
		}
	}
	
	
	
	public void Update()
	{
		// The timer counts down once, and the widget and sound fire on the frame it reaches zero.
		if(widgetDelay>0)
		{
			widgetDelay-=Time.deltaTime;
			if(widgetDelay<=0)
			{
				showHUDWidget();
				GameAudio.playEffect(sellSound);
			}
		}
	}	
	
	public void addContent(int amount)
	{
		contentAmount = amount;
		
		// There is one copy per contentValue units and the loop rounds up: amount 20 with
		// contentValue 1 gives 20 copies, and with contentValue 3 gives 7 copies (6.67 rounded
		// up).
		float number = amount/contentValue;
		
		
		for(int i = 0; i<number;i++)
		{
			GameObject insert = Instantiate(contents) as GameObject;
			insert.transform.parent = contentsHolder.transform;
			insert.transform.localPosition = contentRadius*Random.insideUnitSphere;
			insert.transform.localScale = contentScale;
			insert.transform.localRotation = Quaternion.identity;
			
		}
	}
	
	private void showHUDWidget()
	{
		ScoreWidget wig = Instantiate(scoreWidget) as ScoreWidget;
		wig.setScore(contentAmount);
		wig.setTarget(widgetTarget);	
	}
	

}

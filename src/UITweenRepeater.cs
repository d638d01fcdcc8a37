using UnityEngine;

public class UITweenRepeater : MonoBehaviour {
	
	public UITweener tween;
	private float time = 0f;
	public float frequency = 1f;
	
	// Use this for initialization
	void Start () {
	
	}

	// Update is called once per frame
	void Update () {
		// Subtracting the period rather than zeroing keeps the repeat rate steady across long
		// frames.
		time+=Time.deltaTime;
		if(time>frequency)
		{
			time-=frequency;
			tween.Reset();
			tween.PlayForward();
		}
		
	}
}

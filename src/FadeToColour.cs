/*
 * Blends every material from the colour it had at Start to colour over duration seconds, then
 * holds there.
 */
using UnityEngine;

public class FadeToColour : MonoBehaviour {

	public Color colour;
	public float duration;
	public GameObject sellEffect;
	
	private Color[] coloursStart;
	
	private float time;
	
	// Use this for initialization
	void Start () {
		
		coloursStart = new Color[renderer.materials.Length];
		
		for(int i = 0; i<renderer.materials.Length; i++)
		{
			coloursStart[i] = renderer.materials[i].color;
		}
		
	}
	
	// Update is called once per frame
	void Update () {
		
		// MoveTowards stops time at duration, so amt never goes past 1.
		time = Mathf.MoveTowards(time,duration,Time.deltaTime);
		float amt = time/duration;
		
		for(int i = 0; i<renderer.materials.Length; i++)
		{
			renderer.materials[i].color = Color.Lerp(coloursStart[i],colour,amt);
		}
	}
}

/*
 * Fades the renderer's materials from transparent to their own colours over fadeInTime. Each
 * ChangeZone message restarts the fade.
 */
using UnityEngine;

public class FadeIn : MonoBehaviour {
	
	public float fadeInTime = 1.0f;

	private Color[] colours;
	private Color[] coloursStart;
	
	private float time;

	// Use this for initialization
	void Start () {
		colours = new Color[renderer.materials.Length];
		coloursStart = new Color[renderer.materials.Length];
		
		Color c;
		for( int i = 0; i < renderer.materials.Length; i++ ){
			c = renderer.materials[i].color;
			colours[i] = new Color(c.r, c.g, c.b, 1f);
			coloursStart[i] = new Color(c.r, c.g, c.b, 0f);
		}
		
		doColourize();
	}
	
	// Update is called once per frame
	void Update () {
		// time is 0 at start, so the first Update pushes it below zero and the fade stays finished
		// until ChangeZone resets it.
		if(time >= 0f){
			time -= Time.deltaTime;
			doColourize();
		}
	}
	
	private void ChangeZone(string bg){
		time = fadeInTime;
	}

	private void doColourize(){
		// For example, with fadeInTime 1 and time 0.25, amt is 0.75; a zero fadeInTime or an
		// expired time gives full opacity.
		float amt = ((fadeInTime > 0f) && time > 0f) ? 1f - time / fadeInTime : 1f;
		
		for( int i = 0; i < renderer.materials.Length; i++ ){
			renderer.materials[i].color = Color.Lerp(coloursStart[i], colours[i], amt);	
		}
	}
}

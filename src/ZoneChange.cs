/*
 * Recolours the renderer's materials when the zone changes to a matching zone. Materials whose
 * names start with excludeName get their own original colours back. All other materials take the
 * inspector colours in order and the shading texture. ChangeZone can arrive before Start, so it is
 * held in changeReady until Start has built the colour arrays.
 */
using UnityEngine;

public class ZoneChange : MonoBehaviour {
	
	public int zone = -1;
	public Color[] colours;
	
	private Color[] coloursStart;
	
	public string excludeName = string.Empty;
	
	private Color[] excludeColoursStart;
	private Color[] excludeColours;

	private bool changeReady = false;
	private bool scriptReady = false;

	private int currentZone = 0;
	
	public Texture shadingTexture;

	// Use this for initialization
	void Start () {
		coloursStart = new Color[colours.Length];
		
		Color c;
		for( int i = 0; i < colours.Length; i++ ){
			c = colours[i];
			// Targets get alpha 1 and starting copies get alpha 0; doColourize blends between
			// them.
			colours[i] = new Color(c.r, c.g, c.b, 1f);
			coloursStart[i] = new Color(c.r, c.g, c.b, 0f);
		}
		
		int numExclude = 0;
		bool doExclude;
		for( int i = 0; i < renderer.materials.Length; i++ ){
			// A first counting pass sizes the exclude arrays before a second pass fills them.
			doExclude = excludeName.Length > 0 && renderer.materials[i].name.StartsWith(excludeName);
			if(doExclude){
				numExclude++;
			}
		}
		
		excludeColours = new Color[numExclude];
		excludeColoursStart = new Color[numExclude];
		
		int index = 0;
		
		for( int i = 0; i < renderer.materials.Length; i++ ){
			doExclude = excludeName.Length > 0 && renderer.materials[i].name.StartsWith(excludeName);
			
			if(doExclude){
				c = renderer.materials[i].color;
				
				excludeColours[index] = new Color(c.r, c.g, c.b, 1f);
				excludeColoursStart[index] = new Color(c.r, c.g, c.b, 0f);
				
				index++;
			}
		}
		
		scriptReady = true;
		
		// Applies a zone change that arrived before the arrays were ready.
		if(changeReady){
			checkColourize();
		}
	}
	
	void ChangeZone(string bg){
		// A null or empty backdrop name is ignored.
		if(bg != null && bg.Length > 0) {
			currentZone = Backdrop.get(bg).zoneNumber;
			
			if(scriptReady){
				checkColourize();
			}else{
				changeReady = true;
			}
		}
	}
	
	private bool zoneMatch(){
		// A zone of 0 matches every zone.
		return (zone == 0 || zone == currentZone);
	}
	
	private void checkColourize(){
		changeReady = false;
				
		if(zoneMatch()) {
			doColourize();
		}
	}
	
	private void doColourize(){
		bool doExclude;
		
		int colourIndex = 0;
		int excludeIndex = 0;
		
		// amt is fixed at 1, so each material gets its full target colour with alpha 1.
		float amt = 1f;
		
		for( int i = 0; i < renderer.materials.Length; i++ ){
			doExclude = excludeName.Length > 0 && renderer.materials[i].name.StartsWith(excludeName);
			
			// Included materials take colours in order and excluded ones take the exclude list; a
			// material past the end of its list is left as it is.
			if(!doExclude && colourIndex < colours.Length){
				// Only included materials get the shading texture.
				renderer.materials[i].SetTexture("_ToonShade", shadingTexture);
				renderer.materials[i].color = Color.Lerp(coloursStart[colourIndex], colours[colourIndex], amt);
				
				colourIndex++;
			}else if(doExclude && excludeIndex < excludeColours.Length){
				renderer.materials[i].color = Color.Lerp(excludeColoursStart[excludeIndex], excludeColours[excludeIndex], amt);
				
				excludeIndex++;
			}
		}	
	}
}

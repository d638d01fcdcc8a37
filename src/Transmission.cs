using UnityEngine;

/// <summary>
/// A message from a character shown on the HUD with their portrait for a while.
/// </summary>
public class Transmission : MonoBehaviour {
	
	private const float DURATION = 4f;
	
	public UILabel text;
	public UISprite portrait;
	
	private static Transmission instance;
	private float timeLeft = 0f;
	
	void Awake() {
		instance = this;
	}
	
	// Update is called once per frame
	void Update() {
		// The message clears once its time is up.
		if(timeLeft > 0f) {
			timeLeft -= Time.deltaTime;
			if(timeLeft <= 0f) {
				text.text = string.Empty;
				portrait.enabled = false;
			}
		}
	}
	
	public static void characterDialog(string character, string key, float duration) {
		string line = Dialog.d(character, key);
		Debug.Log("Transmission from " + character + ": " + line);
		
		if(instance != null) {
			Character c = Character.get(character);
			instance.text.text = line;
			instance.portrait.spriteName = (c != null) ? c.sprite : string.Empty;
			instance.portrait.enabled = true;
			instance.timeLeft = duration;
		}
	}
	
	/// <summary>
	/// The story's first character says its line for that moment; a mission without a story says
	/// nothing.
	/// </summary>
	public static void missionDialog(string missionId, string storyId, Dialog.MissionDialog type) {
		MissionStory story = MissionStory.get(storyId);
		if(story != null && story.characters.Length > 0) {
			characterDialog(story.characters[0], story.dialog + "_" + type, DURATION);
		}
	}
	
	// Crew members are characters too; an empty crew id sends nothing.
	public static void fromCrew(string crew, string key) {
		if(crew.Length > 0) {
			characterDialog(crew, key, DURATION);
		}
	}
}

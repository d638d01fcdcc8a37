/*
 * Clickable pause toggle. It sets timeScale to 0 or 1, hides its sprite while paused, and shows
 * the paused message again every frame until unpaused.
 */
using UnityEngine;

public class Pause: MonoBehaviour {

    public bool paused;
    public UISprite sprite;

	// Use this for initialization
	void Start () {
	
	}

	// Update is called once per frame
	void Update () {
	    if(paused)
        {
            Message.Display(Loc.t("hud_paused"));
        }
	}

    void OnClick()
    {
        paused = !paused;
        if (paused)
        {
			Time.timeScale = 0;
			if (sprite)
			{
				sprite.enabled = false;
			}
		}
        else
        {
			Time.timeScale = 1;
			Message.Clear ();
			if (sprite)
			{
				sprite.enabled = true;
			}
		}
    }
}

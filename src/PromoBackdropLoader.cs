/*
 * Loads a background scene additively with the target hidden, shows the target after loadTime
 * seconds, and destroys the shared backdrop when this object is destroyed.
 */
using UnityEngine;

public class PromoBackdropLoader : MonoBehaviour {
	
	public string background;
	public GameObject backgroundTarget;
	public float loadTime = 1f;
	
	// Use this for initialization
	void Start () {
		if(background.Length>0)
		{		
			Application.LoadLevelAdditive(background);
			backgroundTarget.SetActive(false);
		}
	}
	
	// Update is called once per frame
	void Update () {
		if(loadTime>0)
		{
			loadTime-=Time.deltaTime;
			if(loadTime<=0)
			{
				backgroundTarget.SetActive(true);
			}
		}
	}
	
	void OnDestroy()
	{
		if(PromoBackdrop.instance!=null)
		{
			Destroy(PromoBackdrop.instance.gameObject);
		}
	}
}

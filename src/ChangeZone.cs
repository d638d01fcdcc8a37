/*
 * On click, sends zone as a ChangeZone message to each root object; broadcasting covers its
 * children, so every object is reached once.
 */
using UnityEngine;

public class ChangeZone : MonoBehaviour {
	
	public string zone;
	
	//hidden test function
    void OnClick()
    {	
       	GameObject[] objects = (GameObject[])FindObjectsOfType(typeof(GameObject));
		
		foreach (GameObject target in objects)
		{
			if (target && target.transform.parent == null)
			{
				target.gameObject.BroadcastMessage("ChangeZone", zone, SendMessageOptions.DontRequireReceiver);
			}
		}
    }
}

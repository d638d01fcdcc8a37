/*
 * On click, broadcasts DoDamage with 1.0 to every Destructable and its children; having no
 * receiver is allowed.
 */
using UnityEngine;

public class TestDamage : MonoBehaviour 
{
	public TestDamage()
	{
	}
	
    void OnClick()
    {
		Object[] objects = FindObjectsOfType<Destructable>();
		
		foreach (Destructable destructable in objects)
		{
			destructable.BroadcastMessage("DoDamage", 1.0f, SendMessageOptions.DontRequireReceiver);
		}
    }
}

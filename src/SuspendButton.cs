using UnityEngine;

public class SuspendButton : MonoBehaviour {
	
	#if !UNITY_EDITOR
	
	void OnApplicationPause(bool paused)
		{
			if (paused)
			{
				SendMessage( "OnClick", SendMessageOptions.DontRequireReceiver );
			}
		}
	
	#endif
	
}

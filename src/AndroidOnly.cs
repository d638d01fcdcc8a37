using UnityEngine;

public class AndroidOnly : MonoBehaviour {
	
	void Awake(){
        #if !(UNITY_ANDROID)
        Destroy(this.gameObject);
        #endif
	}
	
}

using UnityEngine;

/// <summary>
/// Load step that creates an object holding the store manager, initializes the manager and
/// publishes it in GlobalState, finishing in one call.
/// </summary>
public class LoadStore : LoadTask {

	public LoadStore(){
	}

    public override void process()
    {
        GameObject obj = new GameObject();
        // DontDestroyOnLoad keeps the store object alive across scene changes.
        Object.DontDestroyOnLoad(obj);
        obj.name = "StoreManager";

        // TRUE STORE
        obj.AddComponent<AndroidPrime31StoreManager>();
        GlobalState.storeManager = obj.GetComponent<AndroidPrime31StoreManager>();

        GlobalState.storeManager.initialize();


        // DEBUG
        if (GlobalState.storeManager == null) {
	        obj.AddComponent<DebugStoreManager>();
	        GlobalState.storeManager = obj.GetComponent<DebugStoreManager>();
	    }

	    complete = true;
    }
}

using UnityEngine;

// Base unpooled object for calling reset like it is a pooled object
public class UnPooledObject : MonoBehaviour {
    
    /// <summary>
    /// Runs the same Restart path as pooled objects for objects placed directly in a scene.
    /// </summary>
    private bool initialized = false;
    
    void Start()
    {
        if (!initialized)
        {
            BroadcastMessage("Restart", SendMessageOptions.DontRequireReceiver);
        }        
    }

    void Restart()
    {
        initialized = true;
    }
}

/*
 * Ties an object to an ObjectPool queue by poolName. Start broadcasts Restart for objects placed
 * without the pool. Receiving Restart marks the object initialized, so Start skips the broadcast
 * when Get already sent it.
 */
using UnityEngine;

public class PooledObject : MonoBehaviour {

    public string poolName;
    private bool initialized = false;
    
    void Start()
    {
        if (!initialized)
        {
            BroadcastMessage("Restart", SendMessageOptions.DontRequireReceiver);
        }        
    }

    public PooledObject GetFromPool()
    {
        return ObjectPool.getInstance().Get(this);
    }

    public void Relinquish()
    {
        ObjectPool.getInstance().Relinquish(this);
    }

    void Restart()
    {
        initialized = true;
    }
}

/*
 * Recycles GameObjects by pool name. Get hands out a queued inactive instance or clones the
 * prefab. Relinquish deactivates an object under a persistent holder and queues it. Destroy sends
 * pooled objects to Relinquish and destroys the rest. The messages broadcast by Get and Relinquish
 * let components reinitialize or tidy up. The singleton is created on first use, and reset
 * destroys the holder and drops the singleton.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ObjectPool {

	// Singleton
	private static ObjectPool instance;
	
    /// <summary>
    /// Queues keyed by PooledObject.poolName. A queue exists only after the first Relinquish under
    /// that name.
    /// </summary>
    private Dictionary<string, Queue<PooledObject>> pools;
    private GameObject holder;

    public ObjectPool()
    {
        setUp();
    }

    public static ObjectPool getInstance()
    {
    	if (instance == null) 
    	{
    		instance = new ObjectPool ();
    	}
        return instance;
    }

    public static void reset()
    {
        if (instance != null)
        {
            instance.cleanUp();
        }
        instance = null;
    }

    private void setUp()
    {
        pools = new Dictionary<string, Queue<PooledObject>>();
        holder = new GameObject("PoolHolder");
        // The holder survives scene loads, so pooled objects parented to it survive too.
        GameObject.DontDestroyOnLoad(holder);
    }

    public void cleanUp()
    {
        GameObject.Destroy(holder);
    }

    public PooledObject Get(PooledObject p)
    {
        // Objects sharing a poolName are treated as interchangeable, so the prefab passed in is
        // cloned only when its queue is missing or empty.
        string name = p.poolName;
        PooledObject obj;
        if (pools.ContainsKey(name))
        {
            if (pools[name].Count > 0)
            {
                obj = pools[name].Dequeue();
            }
            else
            {
                obj = GameObject.Instantiate(p) as PooledObject;
            }
        }
        else
        {
            obj = GameObject.Instantiate(p) as PooledObject;
        }
        obj.gameObject.SetActive(true);
        // Restart lets components reinitialize whether the object is new or reused.
        // DontRequireReceiver keeps it from failing when no component handles the message.
        obj.BroadcastMessage("Restart", SendMessageOptions.DontRequireReceiver);
        return obj;
    }

    public void Relinquish(PooledObject p)
    {
        // Parenting under the holder before deactivating keeps the object alive across scene
        // loads.
        p.transform.parent = holder.transform;
        p.BroadcastMessage("OnRelinquish", SendMessageOptions.DontRequireReceiver);
        p.gameObject.SetActive(false);
        // Find name
        string name = p.poolName;
        if (!pools.ContainsKey(name))
        {
            pools[name] = new Queue<PooledObject>();
        }
        pools[name].Enqueue(p);
    }

    // Static method to destroy an object
    public static void Destroy(GameObject obj)
    {
        PooledObject p = obj.GetComponent<PooledObject>();
        if (p == null)
        {
            // Objects without a PooledObject component are destroyed normally.
            GameObject.Destroy(obj);
            return;
        }
        p.Relinquish();
    }

}

using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Runs queued load tasks one at a time, in order. Each update calls process on the head task and
/// dequeues it only once it reports complete. An empty queue counts as done.
/// </summary>
public class LoadManager {

	Queue<LoadTask> loadQueue;

    public LoadManager()
    {
        loadQueue = new Queue<LoadTask>();
    }

	public void addTask(LoadTask task){
		loadQueue.Enqueue (task);
	}

	public bool isComplete(){
		return loadQueue.Count <= 0;
	}

	public void update(){
		if (loadQueue.Count > 0){
			LoadTask task = loadQueue.Peek();
			task.process();
			if (task.isComplete()){
				loadQueue.Dequeue();
			}
		}
	}

}

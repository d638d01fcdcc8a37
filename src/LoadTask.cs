using UnityEngine;

/// <summary>
/// Base for loader steps. process is called repeatedly until a subclass sets complete.
/// </summary>
public abstract class LoadTask {

	protected bool complete = false;
	public abstract void process();

	public bool isComplete(){
		return complete;
	}
}

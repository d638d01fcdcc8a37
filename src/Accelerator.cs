/*
 * Base component that supplies a speed, which PathFollower polls every frame whenever one is
 * assigned.
 */
using UnityEngine;

public abstract class Accelerator : MonoBehaviour {

	public abstract float getSpeed();
}

/*
 * Holds distance, scale and spawn weight ranges as data, with no behaviour.
 */
using UnityEngine;

public class Clutter : MonoBehaviour {
	
	public float minDistance = 0f;
	public float maxDistance = 0f;
	public float minScale = 1f;
	public float maxScale = 3f;
	public float spawnWeight = 1f;
}

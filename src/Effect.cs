using UnityEngine;

/// <summary>
/// An explosion or hit effect that removes itself after lifetime seconds, back to its pool when it
/// came from one.
/// </summary>
public class Effect : MonoBehaviour {
	
	public float lifetime = 2f;
	
	private float age = 0f;
	
	void Restart() {
		age = 0f;
	}
	
	// Update is called once per frame
	void Update() {
		age += Time.deltaTime;
		if(age >= lifetime) {
			ObjectPool.Destroy(gameObject);
		}
	}
}

using UnityEngine;

/// <summary>
/// A pooled bar that follows a damaged destructable and shows the share of health it has left.
/// </summary>
public class HealthBar : MonoBehaviour {
	
	public UISprite bar;
	
	private Destructable target;
	
	void Restart() {
		target = null;
	}
	
	void SetTarget(Destructable destructable) {
		target = destructable;
	}
	
	// Update is called once per frame
	void Update() {
		if(target == null) {
			// The destructable went with its scene, so the bar goes back to its pool.
			ObjectPool.Destroy(gameObject);
		} else {
			transform.position = target.transform.position;
			bar.fillAmount = target.getHealth() / target.getMaxHealth();
		}
	}
}

using UnityEngine;

/// <summary>
/// Shows an amount at its target for a moment, then removes itself.
/// </summary>
public class ScoreWidget : MonoBehaviour {
	
	public UILabel label;
	public float lifetime = 1f;
	
	private float age = 0f;
	
	// Update is called once per frame
	void Update() {
		age += Time.deltaTime;
		if(age >= lifetime) {
			Destroy(gameObject);
		}
	}
	
	public void setScore(int score) {
		label.text = "+" + score;
	}
	
	// Without a target the widget stays where it was made.
	public void setTarget(GameObject target) {
		if(target != null) {
			transform.position = target.transform.position;
		}
	}
}

using UnityEngine;

/// <summary>
/// Hides the mesh at start while keeping the object active.
/// </summary>
public class Invisible : MonoBehaviour {

	// Use this for initialization
	void Start () {
		MeshRenderer mesh = this.GetComponent("MeshRenderer") as MeshRenderer;
		mesh.enabled = false;
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}

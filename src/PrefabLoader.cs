using UnityEngine;

//spawns a prefab game object as a child of THIS object, centered and inheriting rotation
//used for objects that shouldn't also inherit scale
public class PrefabLoader : MonoBehaviour {
	
	public GameObject prefab;
	private GameObject prefabInstance;

	// Use this for initialization
	void Start () {
		// The prefab's own rotation is restored after parenting so it keeps its authored
		// orientation relative to this object.
		prefabInstance = Instantiate(prefab) as GameObject;
		Quaternion backupRotation = prefabInstance.transform.localRotation;
		prefabInstance.transform.parent = transform;
		prefabInstance.transform.localPosition =  Vector3.zero;
		prefabInstance.transform.localRotation = backupRotation;
	}
}

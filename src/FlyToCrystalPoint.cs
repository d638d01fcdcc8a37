/*
 * Moves the object, in its parent's space, from its start position to where the crystal point was
 * at Start, then destroys it once duration seconds have passed.
 */
using UnityEngine;

public class FlyToCrystalPoint : MonoBehaviour {
	
	public float duration;
	private float progress = 0;
	
	Vector3 start;
	Vector3 end;
	
	// Use this for initialization
	void Start () {
		start = transform.localPosition;
		end = transform.parent.InverseTransformPoint(CrystalPoint.instance.transform.position);
	}
	
	// Update is called once per frame
	void Update () {		
			progress+=Time.deltaTime/duration;
				
			if(progress<=1f)
			{	
				transform.localPosition = Vector3.Lerp(start, end, progress); 
			}
			else
			{
				Destroy(gameObject);
			}
	}
}

/*
 * Sets the title label of a store category header.
 */
using UnityEngine;

public class StoreHeader : MonoBehaviour {
	
	public UILabel title;
	
	public void setText( string t )
	{
		title.text = t;
	}
	
}

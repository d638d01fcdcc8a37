using UnityEngine;

/// <summary>
/// A message with a single button that dismisses it.
/// </summary>
public class OkDialog : GenericDialog {
	
	public UILabel text;
	public UILabel button;
	
	public void setText( string text, string button )
	{
		this.text.text = text;
		this.button.text = button;
	}
}

using UnityEngine;

/// <summary>
/// A crew member's portrait and line; the callback runs once the player dismisses it.
/// </summary>
public class CrewDialog : GenericDialog {
	
	public UILabel text;
	public UISprite portrait;
	private EventHandlerFunction callback;
	
	public void setText( string text, string sprite )
	{
		this.text.text = text;
		portrait.spriteName = sprite;
	}
	
	public void setCallback( EventHandlerFunction callback )
	{
		this.callback = callback;
	}
	
	public override void close()
	{
		base.close();
		if(callback!=null)
		{
			callback();
		}
	}
}

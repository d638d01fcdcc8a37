/// <summary>
/// Numeric codes for two placements and for enable, disable and direction choices; negative means
/// reverse, positive forward.
/// </summary>
public enum iAdGravity {
	TOP = 0,
	BOTTOM = 1
}
namespace AnimationOrTween
{
	public enum EnableCondition
	{
		DoNothing,
		EnableThenPlay,
	}
	public enum DisableCondition
	{
		DisableAfterReverse = -1,
		DoNotDisable = 0,
		DisableAfterForward = 1,
	}
	public enum Direction
	{
		Reverse = -1,
		Toggle = 0,
		Forward = 1,
	}
}

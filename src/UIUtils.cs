/// <summary>
/// Static helpers that convert between viewport, screen, UI and world coordinates using the first
/// UIRoot's activeHeight divided by the screen height, plus aspect-ratio measures and colour markup
/// tags.
/// </summary>
public class UIUtils
{
	public const string MARKUP_PREMIUM = "[E353FB]";
	public const string MARKUP_COINS = "[F2F20C]";
	public const string MARKUP_CLOSE = "[-]";
	public const float EXPECTED_ASPECT_RATION = 1.3333334f;
	public static UnityEngine.Vector3 ViewportToUISpace (UnityEngine.Vector3 screen)
	{
		float ratio = UIUtils.uiRatio ();
		// Viewport centre maps to the UI origin; e.g. x 1, width 1000, ratio 0.5 gives 0.5 × 1000
		// × 0.5 = 250.
		return new UnityEngine.Vector3 ((screen.x - 0.5f) * UnityEngine.Screen.width * ratio, (screen.y - 0.5f) * UnityEngine.Screen.height * ratio, 0f);
	}
	public static float uiRatio ()
	{
		float ratio = 1f;
		// With no UIRoot registered the ratio stays 1; e.g. activeHeight 720 on a 1440-pixel
		// screen gives 0.5.
		if (UIRoot.list.Count > 0) {
			ratio = (float)UIRoot.list [0].activeHeight / UnityEngine.Screen.height;
		}
		return ratio;
	}
	public static float actualAspectRation ()
	{
		return (float)UnityEngine.Screen.height / UnityEngine.Screen.width;
	}
	/// <summary>
	/// Height over width compared with 4:3; e.g. 1080 wide, 1920 tall gives 1.778 / 1.333 ≈ 1.33.
	/// </summary>
	public static float fractionOf4x3 ()
	{
		return UIUtils.actualAspectRation () / EXPECTED_ASPECT_RATION;
	}
	public static float getUIWidth ()
	{
		// Requires a UIRoot in the list; e.g. activeHeight 720 on 1920×1080 gives 720 × 1920 /
		// 1080 = 1280.
		return (float)UIRoot.list [0].activeHeight * UnityEngine.Screen.width / UnityEngine.Screen.height;
	}
	public static UnityEngine.Vector3 UISpaceToWorld (UnityEngine.Vector3 pos)
	{
		// Dividing by half the active height maps the UI top edge, y = activeHeight / 2, to y = 1.
		return new UnityEngine.Vector3 (pos.x / (UIRoot.list [0].activeHeight * 0.5f), pos.y / (UIRoot.list [0].activeHeight * 0.5f), 0f);
	}
	public static UnityEngine.Vector2 NormalizeTouchPosition (UnityEngine.Vector2 screenPos)
	{
		float ratio = UIUtils.uiRatio ();
		return new UnityEngine.Vector2 (screenPos.x * ratio, screenPos.y * ratio);
	}
}

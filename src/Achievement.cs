/// <summary>
/// An achievement as the platform's achievement service knows it.
/// </summary>
public class Achievement {
	public string androidId;
}

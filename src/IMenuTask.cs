/// <summary>
/// Contract for a menu action exposing a readiness check alongside execute.
/// </summary>
public interface IMenuTask {
	bool isReady ();
	void execute ();
}

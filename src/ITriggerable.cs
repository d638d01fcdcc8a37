/// <summary>
/// Contract for any object that can be fired through one parameterless Trigger call.
/// </summary>
public interface ITriggerable {
	void Trigger();
}

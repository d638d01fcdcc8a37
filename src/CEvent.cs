/// <summary>
/// The payload of a DataEventHandlerFunction.
/// </summary>
public class CEvent {
}

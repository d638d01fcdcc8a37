/// <summary>
/// Callback signature for handlers that take a CEvent and return nothing.
/// </summary>
public delegate void DataEventHandlerFunction (CEvent e);

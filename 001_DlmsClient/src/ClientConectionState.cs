namespace Dlms.Client;

/// <summary>
/// Connection state reported to ClientConectionChanged subscribers.
/// </summary>
public enum ClientConectionState
{
    Disconnected,
    Connected,
    Reconnect,
    Reconnection = Reconnect,
}

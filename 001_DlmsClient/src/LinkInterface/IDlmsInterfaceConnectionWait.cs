namespace Dlms.Client.LinkInterface;

/// <summary>
/// Link that waits for the meter to connect to the application.
/// </summary>
public interface IDlmsInterfaceConnectionWait
{
    event Action? OnClientConnected;

    Task StartWaitConnection();

    void StopWaitConnection();
}

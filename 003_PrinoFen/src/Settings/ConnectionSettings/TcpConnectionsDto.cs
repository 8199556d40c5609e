namespace PrinoFen.Settings.ConnectionSettings;

/// <summary>
/// The recent TCP connections.
/// </summary>
public class TcpConnectionsDto
{
    public TcpConnectionInfo[]? Connections { get; set; }
}

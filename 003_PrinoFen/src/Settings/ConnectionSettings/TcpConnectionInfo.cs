namespace PrinoFen.Settings.ConnectionSettings;

/// <summary>
/// One recent TCP connection; the recent-connections list shows it as "IP:Port".
/// </summary>
public class TcpConnectionInfo
{
    public string IP { get; set; } = string.Empty;

    public int Port { get; set; }

    /// <summary>
    /// When it was last used.
    /// </summary>
    public DateTime Timestamp { get; set; }

    public override string ToString() => $"{IP}:{Port}";
}

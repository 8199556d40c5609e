/*
 * Holds one nullable port number; it is null when no value is set.
 */
namespace PrinoFen.Settings.ConnectionSettings;

public class TcpServerSettingsDto
{
    public int? Port { get; set; }
}

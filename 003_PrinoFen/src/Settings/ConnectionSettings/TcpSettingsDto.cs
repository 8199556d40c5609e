/*
 * Holds a nullable IP string and a nullable port for one TCP target.
 */
namespace PrinoFen.Settings.ConnectionSettings;

public class TcpSettingsDto
{
    public string? IP { get; set; }

    public int? Port { get; set; }
}

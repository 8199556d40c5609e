/*
 * Holds a single nullable string named Serial for the connection settings.
 */
namespace PrinoFen.Settings.ConnectionSettings;

public class SerialSettingsDto
{
    public string? Serial { get; set; }
}

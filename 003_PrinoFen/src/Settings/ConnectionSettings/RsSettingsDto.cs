/*
 * Holds a nullable port name and a nullable speed for the connection.
 */
namespace PrinoFen.Settings.ConnectionSettings;

public class RsSettingsDto
{
    public string? SelectedPort { get; set; }

    public int? SelectedSpeed { get; set; }
}

/*
 * Holds a single nullable port name for the connection settings.
 */
namespace PrinoFen.Settings.ConnectionSettings;

public class OptoSettingsDto
{
    public string? SelectedPort { get; set; }
}

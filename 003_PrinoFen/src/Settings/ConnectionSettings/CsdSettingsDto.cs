/*
 * Three nullable connection values: a port name, a speed and a phone number.
 */
namespace PrinoFen.Settings.ConnectionSettings;

public class CsdSettingsDto
{
    public string? SelectedPort { get; set; }

    public int? SelectedSpeed { get; set; }

    public string? PhoneNumber { get; set; }
}

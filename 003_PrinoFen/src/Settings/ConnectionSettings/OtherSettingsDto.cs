/*
 * Holds one integer timeout; it is zero unless a value is assigned.
 */
namespace PrinoFen.Settings.ConnectionSettings;

public class OtherSettingsDto
{
    /// <summary>
    /// Milliseconds.
    /// </summary>
    public int ResponseTimeout { get; set; }
}

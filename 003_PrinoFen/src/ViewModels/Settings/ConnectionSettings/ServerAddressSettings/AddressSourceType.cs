namespace PrinoFen.ViewModels.Settings.ConnectionSettings.ServerAddressSettings;

/// <summary>
/// Where the server address comes from: typed in, or derived from the meter's serial number.
/// </summary>
public enum AddressSourceType
{
    Address,
    Serial
}

namespace PrinoFen.Settings.ConnectionSettings;

public class AddressSettingsDto
{
    public int LogicalAddress { get; set; }

    public int PhysicalAddress { get; set; }

    /// <summary>
    /// HDLC server address size in bytes: 1, 2 or 4.
    /// </summary>
    public int SelectedAddressSize { get; set; }
}

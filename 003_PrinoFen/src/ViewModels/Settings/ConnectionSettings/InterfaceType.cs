namespace PrinoFen.ViewModels.Settings.ConnectionSettings;

/// <summary>
/// Link used to reach the meter.
/// </summary>
public enum InterfaceType
{
    Optoport,
    Rs,
    TCP,
    TCPServer,
    Csd
}

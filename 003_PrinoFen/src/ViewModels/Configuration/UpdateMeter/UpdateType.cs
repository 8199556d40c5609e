namespace PrinoFen.ViewModels.Configuration.UpdateMeter;

/// <summary>
/// Where the firmware comes from: the update server or a file.
/// </summary>
public enum UpdateType
{
    Online,
    Offline
}

namespace PrinoFen.ViewModels.Settings.ConnectionSettings;

/// <summary>
/// Sent when a connect, test or ping starts and ends.
/// </summary>
public class ConnectionButtonStatus
{
    public bool IsConnectionButtonBusy { get; set; }
}

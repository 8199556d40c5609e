namespace PrinoFen.ViewModels.Configuration.Indication;

/// <summary>
/// Page wrapper for the display settings: indication modes, other LCD settings and tamper
/// indication, each with its own read and write.
/// </summary>
public class IndicationPageViewModel : PageModelBase
{
    public IndicationSettingsViewModel IndicationSettings { get; } = new();
    public OtherLCDSettingsViewModel OtherLCDSettings { get; } = new();
    public TamperSettingsViewModel TamperSettings { get; } = new();
}

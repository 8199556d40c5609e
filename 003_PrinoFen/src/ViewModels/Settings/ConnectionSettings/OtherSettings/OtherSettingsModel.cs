using PrinoFen.Settings;
using PrinoFen.Settings.ConnectionSettings;

namespace PrinoFen.ViewModels.Settings.ConnectionSettings.OtherSettings;

/// <summary>
/// Link settings shared by every interface type. Every change is saved at once.
/// </summary>
public class OtherSettingsModel : ViewModelBase
{
    /// <summary>
    /// The links' own default.
    /// </summary>
    private const int _defaultResponseTimeout = 25000;

    private readonly ISettingsManager<OtherSettingsDto> _settingsManager;

    private int _responseTimeout = _defaultResponseTimeout;

    /// <summary>
    /// How long to wait for the meter's answer, in milliseconds.
    /// </summary>
    public int ResponseTimeout
    {
        get => _responseTimeout;
        set
        {
            SetProperty(ref _responseTimeout, value);
            _settingsManager.Save(new OtherSettingsDto { ResponseTimeout = value });
        }
    }

    public OtherSettingsModel(ISettingsManager<OtherSettingsDto> settingsManager)
    {
        _settingsManager = settingsManager;
        Init();
    }

    /// <summary>
    /// Reloads from settings; with nothing stored, the default.
    /// </summary>
    public void Init()
    {
        var settings = _settingsManager.Load();
        SetProperty(ref _responseTimeout, settings?.ResponseTimeout ?? _defaultResponseTimeout, nameof(ResponseTimeout));
    }
}

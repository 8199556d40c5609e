using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using CommunityToolkit.Mvvm.ComponentModel;
using PrinoFen.Assets;
using PrinoFen.Helpers;
using PrinoFen.Managers;
using PrinoFen.Managers.Services.Configuration.Password;
using PrinoFen.ViewModels.Settings.ConnectionSettings.PasswordSettings;

namespace PrinoFen.ViewModels.Configuration.Password;

/// <summary>
/// Password page: changes the reader or configurator password of the meter and hosts the security
/// setup. A successful change ends the session.
/// </summary>
public partial class PasswordConfigurationViewModel : PageModelBase
{
    /// <summary>
    /// Shortest password accepted.
    /// </summary>
    private const int MinPasswordLength = 8;

    private readonly PasswordService _service = new();

    public List<ClientTypeItem> ClientTypes { get; } =
    [
        new(UserType.Reader),
        new(UserType.Configurator)
    ];

    [ObservableProperty]
    private ClientTypeItem _selectedClientType;

    [ObservableProperty]
    private string _password = string.Empty;

    [ObservableProperty]
    private string _passwordConfirm = string.Empty;

    public SecuritySetupViewModel SecuritySetup { get; } = new();

    public PasswordConfigurationViewModel()
    {
        // Reader is preselected because it is first in ClientTypes.
        _selectedClientType = ClientTypes.First();
    }

    /// <summary>
    /// Checks run in order: no meter, then too short, then not matching. Each one returns false,
    /// and only the last two post a status message. Length counts UTF-16 characters, so "abcdefgh"
    /// passes and "abcdefg" does not.
    /// </summary>
    public async Task<bool> Write()
    {
        if (MeterManager.Instance is not { } meterManager)
            return false;

        if (Password.Length < MinPasswordLength)
        {
            StatusPanelHelper.Send(StringResources.PasswordIsShort);
            return false;
        }

        if (Password != PasswordConfirm)
        {
            StatusPanelHelper.Send(StringResources.PasswordNotMatch);
            return false;
        }

        // Any selection other than Reader changes the configurator password.
        return SelectedClientType.UserType == UserType.Reader
            ? await _service.ChangeReaderPassword(meterManager, Password)
            : await _service.ChangeConfiguratorPassword(meterManager, Password);
    }
}

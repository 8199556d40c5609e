/*
 * Holds the association settings of the password page: the client type, the security suite, two
 * passwords and three key inputs. Init fills them from the settings store. After that, every
 * change to a selection, a password text or a key reaches SaveSettings, which writes a full
 * snapshot. _isLoading is raised around bulk fills so their field-by-field change events save
 * nothing, and LoadDefaults saves once at the end. GetSecurityOptions turns the current choice
 * into SecurityOptions, with the client HDLC address picked by client type.
 */
using System.ComponentModel;
using CommunityToolkit.Mvvm.ComponentModel;
using Dlms.Client.Common.Enums;
using Dlms.Client.DataLinkLayer.HdlcProtocol;
using Dlms.InteractionLevel.DlmsObjectModels.Enums.Security;
using PrinoFen.Helpers;
using PrinoFen.Settings;
using PrinoFen.Settings.ConnectionSettings;
using PrinoFen.ViewModels.Configuration.Password;
using PrinoFen.ViewModels.Shared;

namespace PrinoFen.ViewModels.Settings.ConnectionSettings.PasswordSettings;

/// <summary>
/// Client type, passwords and keys of the association. Every change is saved at once.
/// </summary>
public partial class PasswordSettingsModel : ViewModelBase
{
    // Client SAPs of the SPODES clients: public, reader (low level security) and configurator
    // (high level security).
    private const uint _publicClient = 0x10;
    private const uint _readerClient = 0x20;
    private const uint _configuratorClient = 0x30;

    // Factory secrets of test meters, set by LoadDefaults.
    private const string _defaultReaderPassword = "12345678";
    private const string _defaultConfiguratorPassword = "1234567812345678";
    private const string _defaultUnicastEncryptionKey = "000102030405060708090A0B0C0D0E0F";
    private const string _defaultAuthenticationKey = "D0D1D2D3D4D5D6D7D8D9DADBDCDDDEDF";
    private const string _defaultKuznKey =
        "000102030405060708090A0B0C0D0E0F101112131415161718191A1B1C1D1E1F" +
        "202122232425262728292A2B2C2D2E2F303132333435363738393A3B3C3D3E3F";

    /// <summary>
    /// Store read by Init and written by SaveSettings; the same instance serves every load and
    /// save.
    /// </summary>
    private readonly ISettingsManager<PasswordSettingsDto> _settingsManager;

    /// <summary>
    /// Set while the fields are filled from settings or defaults, so that they are saved once, not
    /// field by field.
    /// </summary>
    private bool _isLoading;

    /// <summary>
    /// Enum.GetValues lists values in ascending order, so First is Public, the fallback when
    /// nothing is stored.
    /// </summary>
    public List<ClientTypeItem> ClientTypes { get; } = Enum.GetValues<UserType>().Select(x => new ClientTypeItem(x)).ToList();

    /// <summary>
    /// The first entry, AesGcm128, is the fallback suite.
    /// </summary>
    public List<SecuritySuiteItem> SecuritySuites { get; } =
    [
        new(SecuritySuite.AesGcm128),
        new(SecuritySuite.KuznechikCtrCMAC)
    ];

    [ObservableProperty]
    [NotifyPropertyChangedFor(nameof(IsSecuritySuiteVisible))]
    private ClientTypeItem _selectedClientType;

    [ObservableProperty]
    [NotifyPropertyChangedFor(nameof(UseKuznKey))]
    private SecuritySuiteItem _selectedSecuritySuite;

    /// <summary>
    /// Only the ciphered configurator types have a suite.
    /// </summary>
    public bool IsSecuritySuiteVisible => IsCiphered(SelectedClientType.UserType);

    /// <summary>
    /// The Kuznyechik suite takes one 64-byte key instead of the two AES keys.
    /// </summary>
    public bool UseKuznKey => SelectedSecuritySuite.SecuritySuite == SecuritySuite.KuznechikCtrCMAC;

    public PasswordModel ReaderPassword { get; } = new();

    public PasswordModel ConfiguratorPassword { get; } = new();

    /// <summary>
    /// Starts in hex mode; GetData accepts it only at exactly 16 bytes, e.g. 32 hex digits.
    /// </summary>
    public KeyInputViewModel UnicastEncryptionKey { get; } = new(false, GlobalKeyType.UnicastEncryption, 16);

    public KeyInputViewModel AuthenticationKey { get; } = new(false, GlobalKeyType.Authentication, 16);

    /// <summary>
    /// Encryption key (first 32 bytes) and authentication key (last 32 bytes).
    /// </summary>
    public KeyInputViewModel KuznKey { get; } = new(false, GlobalKeyType.UnicastEncryption, 64);

    public PasswordSettingsModel(ISettingsManager<PasswordSettingsDto> settingsManager)
    {
        _settingsManager = settingsManager;
        // These are assigned to the backing fields, so no change hook fires. They also give the
        // computed visibility properties a non-null item before Init replaces them.
        _selectedClientType = ClientTypes.First();
        _selectedSecuritySuite = SecuritySuites.First();
        // Runs before the handlers below are attached, so filling the password and key fields here
        // cannot trigger a save through them.
        Init();

        // From here on, typing in a password box or a key field writes the settings through these
        // handlers.
        ReaderPassword.Model.PropertyChanged += PasswordChanged;
        ConfiguratorPassword.Model.PropertyChanged += PasswordChanged;
        UnicastEncryptionKey.PropertyChanged += KeyChanged;
        AuthenticationKey.PropertyChanged += KeyChanged;
        KuznKey.PropertyChanged += KeyChanged;
    }

    /// <summary>
    /// Only the three ciphered configurator variants; the plain configurator uses no cipher and so
    /// has no suite.
    /// </summary>
    private static bool IsCiphered(UserType userType)
        => userType is UserType.ConfiguratorAuth or UserType.ConfiguratorEncryption or UserType.ConfiguratorEncryptionAuth;

    /// <summary>
    /// Reloads every field from settings; with nothing stored, the public client and empty fields.
    /// </summary>
    public void Init()
    {
        // A null result means nothing is stored, and every settings?. below then yields its
        // fallback.
        var settings = _settingsManager.Load();
        _isLoading = true;
        try
        {
            // With settings null, the comparison is against a null UserType and matches no item,
            // so the first item, Public, is taken.
            SelectedClientType = ClientTypes.FirstOrDefault(x => x.UserType == settings?.UserType) ?? ClientTypes.First();
            SelectedSecuritySuite = SecuritySuites.FirstOrDefault(x => x.SecuritySuite == settings?.SecuritySuite) ?? SecuritySuites.First();
            ReaderPassword.SetValue(settings?.ReaderPassword ?? string.Empty);
            ConfiguratorPassword.SetValue(settings?.ConfiguratorPassword ?? string.Empty);
            // A missing key becomes an empty hex field.
            SetKey(UnicastEncryptionKey, settings?.UnicastEncryptionKey, settings?.UnicastEncryptionKeyIsAscii ?? false);
            SetKey(AuthenticationKey, settings?.AuthenticationKey, settings?.AuthenticationKeyIsAscii ?? false);
            SetKey(KuznKey, settings?.KuznKey, settings?.KuznKeyIsAscii ?? false);
        }
        finally
        {
            // Reset in finally so a throwing setter cannot leave saving switched off. Init itself
            // never saves.
            _isLoading = false;
        }
    }

    /// <summary>
    /// Puts the factory passwords and keys into the fields and saves them.
    /// </summary>
    public void LoadDefaults()
    {
        // Client type and suite stay as they are; only passwords and keys are overwritten.
        _isLoading = true;
        try
        {
            ReaderPassword.SetValue(_defaultReaderPassword);
            ConfiguratorPassword.SetValue(_defaultConfiguratorPassword);
            SetKey(UnicastEncryptionKey, _defaultUnicastEncryptionKey, false);
            SetKey(AuthenticationKey, _defaultAuthenticationKey, false);
            SetKey(KuznKey, _defaultKuznKey, false);
        }
        finally
        {
            _isLoading = false;
        }
        // Called after the flag is cleared, since SaveSettings does nothing while _isLoading is
        // set.
        SaveSettings();
    }

    /// <summary>
    /// Null when a key the client type needs is missing or malformed.
    /// </summary>
    public SecurityOptions? GetSecurityOptions()
    {
        var userType = SelectedClientType.UserType;
        // Plain client types return at once with empty keys and no cipher; only the ciphered
        // configurator variants fall through to the key handling.
        switch (userType)
        {
            case UserType.Public:
                return new(SecurityMechanism.None, string.Empty, [], [], SecurityType.None,
                    new HdlcAddress(_publicClient, 1));
            case UserType.Reader:
                return new(SecurityMechanism.Low, ReaderPassword.Model.Text, [], [], SecurityType.None,
                    new HdlcAddress(_readerClient, 1));
            case UserType.Configurator:
                return new(SecurityMechanism.High, ConfiguratorPassword.Model.Text, [], [], SecurityType.None,
                    new HdlcAddress(_configuratorClient, 1));
        }

        SecurityMechanism mechanism;
        byte[]? globalKey;
        byte[]? authKey;
        if (UseKuznKey)
        {
            var key = KuznKey.GetData();
            mechanism = SecurityMechanism.GOST_STB;
            globalKey = key.GetEncKey();
            authKey = key.GetAuthKey();
        }
        else
        {
            mechanism = SecurityMechanism.GOST;
            // Both AES fields are read before the null check, so one call marks and reports a bad
            // entry in each of them.
            globalKey = UnicastEncryptionKey.GetData();
            authKey = AuthenticationKey.GetData();
        }

        // GetData has already reported the reason on the status panel and marked the field red, so
        // the caller just gets null.
        if (globalKey is null || authKey is null)
            return null;

        // ConfiguratorEncryptionAuth takes the default arm; the plain types never reach this
        // switch.
        var securityType = userType switch
        {
            UserType.ConfiguratorAuth => SecurityType.Authentication,
            UserType.ConfiguratorEncryption => SecurityType.Encryption,
            _ => SecurityType.AuthenticationEncryption
        };
        // Argument order follows the record: the authentication key comes before the encryption
        // key.
        return new(mechanism, ConfiguratorPassword.Model.Text, authKey, globalKey, securityType,
            new HdlcAddress(_configuratorClient, 1));
    }

    /// <summary>
    /// Each selection change saves the whole set unless a load is in progress.
    /// </summary>
    partial void OnSelectedClientTypeChanged(ClientTypeItem value) => SaveSettings();

    partial void OnSelectedSecuritySuiteChanged(SecuritySuiteItem value) => SaveSettings();

    private void PasswordChanged(object? sender, PropertyChangedEventArgs e)
    {
        // Only text edits save; other property changes of the box model are ignored.
        if (e.PropertyName == nameof(CustomPasswordBoxModel.Text))
            SaveSettings();
    }

    private void KeyChanged(object? sender, PropertyChangedEventArgs e)
    {
        // ShowKey and BorderBrush changes are ignored, so revealing a key or the red mark from
        // GetData writes nothing.
        if (e.PropertyName is nameof(KeyInputViewModel.Key) or nameof(KeyInputViewModel.IsAscii))
            SaveSettings();
    }

    private static void SetKey(KeyInputViewModel keyInput, string? key, bool isAscii)
    {
        // Each assignment raises PropertyChanged, which KeyChanged would turn into a save if the
        // callers had not set _isLoading.
        keyInput.IsAscii = isAscii;
        keyInput.Key = key ?? string.Empty;
    }

    private void SaveSettings()
    {
        // Drops the change events raised while Init or LoadDefaults fill the fields.
        if (_isLoading)
            return;

        // Writes every field each time, so the stored DTO is a snapshot of the whole page, not
        // only of the changed field.
        _settingsManager.Save(new PasswordSettingsDto
        {
            UserType = SelectedClientType.UserType,
            SecuritySuite = SelectedSecuritySuite.SecuritySuite,
            ReaderPassword = ReaderPassword.Model.Text,
            ConfiguratorPassword = ConfiguratorPassword.Model.Text,
            UnicastEncryptionKey = UnicastEncryptionKey.Key,
            UnicastEncryptionKeyIsAscii = UnicastEncryptionKey.IsAscii,
            AuthenticationKey = AuthenticationKey.Key,
            AuthenticationKeyIsAscii = AuthenticationKey.IsAscii,
            KuznKey = KuznKey.Key,
            KuznKeyIsAscii = KuznKey.IsAscii
        });
    }
}

/*
 * Reads a meter's security suite, security policy and system titles through SecuritySetupService,
 * turns them into display strings, and writes a chosen policy, suite or new global keys back. Each
 * public action fetches MeterManager.Instance and silently does nothing when it is null. Key
 * changes depend on a prior read: Read calls Init, which sets CurrentSecuritySuite, and only that
 * value picks the key-change view model that supplies the options. The picker selections drive
 * writes only and are not updated from the device.
 */
namespace PrinoFen.ViewModels.Configuration.Password;

using System.Collections.Generic;
using CommunityToolkit.Mvvm.ComponentModel;
using Dlms.InteractionLevel.DlmsObjectModels.Enums.Security;
using Dlms.InteractionLevel.DriverSystem.Services.Stem;
using Assets;
using Managers;
using Managers.Services.Configuration.Password;
using Dlms.Client.Common.Enums;
using System.Linq;
using DlmsSecuritySuite = Dlms.Client.Common.Enums.SecuritySuite;
using DlmsSecurityPolicy = Dlms.InteractionLevel.DlmsObjectModels.Enums.Security.SecurityPolicy;

public partial class SecuritySetupViewModel : ViewModelBase
{
    public AesKeyChangeViewModel AesKeyChangeModel { get; } = new();

    public KuznKeyChangeViewModel KuznKeyChangeModel { get; } = new();

    /// <summary>
    /// Suite reported by the device on the last successful Read; it stays null until then, and
    /// WriteNewKeys does nothing while it is null.
    /// </summary>
    [ObservableProperty]
    private SecuritySuite? _currentSecuritySuite;

    /// <summary>
    /// TAP-220 доступные пользователю политики. Остальные не реализованы и их не надо показывать
    /// Из-за этого нумерация TAP-220 и DLMS разные
    /// </summary>
    public List<SecurityPolicyItem> SecurityPolicyItems { get; } = new(4)
    {
        new(AvailableSecurityPolicy.None),
        new(AvailableSecurityPolicy.Encryption),
        new(AvailableSecurityPolicy.Auth),
        new(AvailableSecurityPolicy.EncryptionAndAuth)
    };

    /// <summary>
    /// TAP-220 доступные пользователю алгоритмы. Остальные не реализованы и их не надо показывать
    /// Из-за этого нумерация TAP-220 и DLMS разные
    /// </summary>
    public List<SecuritySuiteItem> SecuritySuiteItems { get; } = new(2)
    {
        new(DlmsSecuritySuite.AesGcm128),
        new(DlmsSecuritySuite.KuznechikCtrCMAC)
    };

    /// <summary>
    /// Starts as the first item (None) and becomes DLMS flags only in GetNewPolicy.
    /// </summary>
    [ObservableProperty]
    private SecurityPolicyItem _selectedSecurityPolicy;

    [ObservableProperty]
    private SecuritySuiteItem _selectedSecuritySuite;

    private readonly SecuritySetupService _service = new();

    [ObservableProperty]
    private string _securitySuite = string.Empty;

    [ObservableProperty]
    private string _securityPolicy = string.Empty;

    [ObservableProperty]
    private string _serverSystemTitle = string.Empty;

    [ObservableProperty]
    private string _clientSystemTitle = string.Empty;

    /// <summary>
    /// DLMS policy is a flag set, and each user choice covers both directions, e.g. Encryption
    /// means request and response are both encrypted.
    /// </summary>
    const SecurityPolicy _encryptionPolicy = DlmsSecurityPolicy.EncryptedRequest | DlmsSecurityPolicy.EncryptedResponse;
    const SecurityPolicy _authPolicy = DlmsSecurityPolicy.AuthenticatedRequest | DlmsSecurityPolicy.AuthenticatedResponse;
    const SecurityPolicy _authEncryptionPolicy = _encryptionPolicy | _authPolicy;

    public SecuritySetupViewModel()
    {
        // Gives both pickers a non-null selection so GetNewSuite and GetNewPolicy can dereference
        // them before the user picks anything.
        SelectedSecurityPolicy = SecurityPolicyItems.First();
        SelectedSecuritySuite = SecuritySuiteItems.First();
    }

    /// <summary>
    /// A null result from Update leaves the previously shown values unchanged.
    /// </summary>
    public async void Read()
    {
        var manager = MeterManager.Instance;
        if (manager is null)
            return;

        var model = await _service.Update(manager);
        if (model is null)
            return;

        Init(model);
    }

    public async void WriteNewPolicy()
    {
        var manager = MeterManager.Instance;
        if (manager is null)
            return;

        await _service.SetPolicy(manager, GetNewPolicy());
    }

    public async void WriteNewSuite()
    {
        var manager = MeterManager.Instance;
        if (manager is null)
            return;

        await _service.SetSuite(manager, GetNewSuite());
    }

    private SecuritySuite GetNewSuite()
        => SelectedSecuritySuite.SecuritySuite;

    /// <summary>
    /// Any enum value outside the four cases falls back to Nothing, the same as None.
    /// </summary>
    private SecurityPolicy GetNewPolicy()
        => SelectedSecurityPolicy.SecurityPolicy switch
        {
            AvailableSecurityPolicy.None => DlmsSecurityPolicy.Nothing,
            AvailableSecurityPolicy.Encryption => _encryptionPolicy,
            AvailableSecurityPolicy.Auth => _authPolicy,
            AvailableSecurityPolicy.EncryptionAndAuth => _authEncryptionPolicy,
            _ => DlmsSecurityPolicy.Nothing,
        };

    /// <summary>
    /// Chosen by the suite read from the device, not the one selected in the picker; any other
    /// suite gives null.
    /// </summary>
    private IKeyChangeViewModel? GetKeyChangeModel()
        => CurrentSecuritySuite switch
        {
            DlmsSecuritySuite.AesGcm128 => AesKeyChangeModel,
            DlmsSecuritySuite.KuznechikCtrCMAC => KuznKeyChangeModel,
            _ => null,
        };

    public async void WriteNewKeys()
    {
        var manager = MeterManager.Instance;
        if (manager is null)
            return;

        // Null either when no key model matches or when that model returns no options; in both
        // cases nothing is sent.
        var options = GetKeyChangeModel()?.GetOptions();
        if (options is null)
            return;

        await _service.GlobalKeyTransfer(manager, options);
    }

    private void Init(SecuritySetupModel modelFromDevice)
    {
        CurrentSecuritySuite = modelFromDevice.SecuritySuite;
        SecuritySuite = GetSecuritySuiteDescription(modelFromDevice.SecuritySuite);
        SecurityPolicy = GetSecurityPolicyDescription(modelFromDevice.SecurityPolicy);
        ServerSystemTitle = modelFromDevice.ServerSystemTitle ?? string.Empty;
        ClientSystemTitle = modelFromDevice.ClientSystemTitle ?? string.Empty;
    }

    /// <summary>
    /// Covers four DLMS suites, more than the two offered in SecuritySuiteItems, so a device on an
    /// ECDH suite still gets a readable name; others give an empty string.
    /// </summary>
    private string GetSecuritySuiteDescription(SecuritySuite securitySuite)
        => securitySuite switch
        {
            DlmsSecuritySuite.AesGcm128 => StringResources.SecuritySuiteAesGcm128,
            DlmsSecuritySuite.EcdhEcdsaAesGcm128Sha256 => StringResources.SecuritySuiteEcdhEcdsaAesGcm128Sha256,
            DlmsSecuritySuite.EcdhEcdsaAesGcm256Sha384 => StringResources.SecuritySuiteEcdhEcdsaAesGcm256Sha384,
            DlmsSecuritySuite.KuznechikCtrCMAC => StringResources.SecuritySuiteKuznCtrCMAC,
            _ => string.Empty,
        };

    private string GetSecurityPolicyDescription(SecurityPolicy policy)
    {
        var avSecurityPolicy = GetAvailableSecurityPolicy(policy);
        // Reuses the list entry's Title so the displayed text matches the picker wording; no match
        // yields an empty string.
        var item = SecurityPolicyItems.FirstOrDefault(x => x.SecurityPolicy == avSecurityPolicy);
        return item?.Title ?? string.Empty;
    }

    /// <summary>
    /// Only exact flag combinations match; e.g. EncryptedRequest alone equals none of the three
    /// constants and falls through to None, so it is shown with the None title.
    /// </summary>
    private AvailableSecurityPolicy GetAvailableSecurityPolicy(SecurityPolicy policy)
    {
        if (policy == DlmsSecurityPolicy.Nothing)
            return AvailableSecurityPolicy.None;

        if (policy == _encryptionPolicy)
            return AvailableSecurityPolicy.Encryption;

        if (policy == _authPolicy)
            return AvailableSecurityPolicy.Auth;

        if (policy == _authEncryptionPolicy)
            return AvailableSecurityPolicy.EncryptionAndAuth;

        return AvailableSecurityPolicy.None;
    }
}

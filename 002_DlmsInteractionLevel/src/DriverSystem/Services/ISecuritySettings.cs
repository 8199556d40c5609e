/*
 * Reads a SecuritySetupModel and changes three security settings: the policy, a global key
 * transfer and the security suite. Each change returns a bool.
 */
using Dlms.Client.Common.Enums;
using Dlms.InteractionLevel.DlmsObjectModels.Enums.Security;
using Dlms.InteractionLevel.DlmsObjectModels.Objects;
using Dlms.InteractionLevel.DriverSystem.Services.Stem;

namespace Dlms.InteractionLevel.DriverSystem.Services;

public interface ISecuritySettings
{
    Task<SecuritySetupModel> Read(DlmsManager dlmsManager);

    /// <summary>
    /// Takes a flag combination, for example Authenticated | Encrypted, which is value 3.
    /// </summary>
    Task<bool> SetSecurityPolicy(DlmsManager dlmsManager, SecurityPolicy policy);

    Task<bool> GlobalKeyTransfer(DlmsManager dlmsManager, GlobalKeyTransferOptions options);

    Task<bool> SetSecuritySuite(DlmsManager dlmsManager, SecuritySuite suite);
}

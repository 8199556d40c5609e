/*
 * Works on the security setup object of the current connection. Read refreshes four of its values
 * and returns them as a SecuritySetupModel, while the other methods change the policy, the suite
 * or the global keys. Every method looks the object up again and returns null or false when it is
 * absent. Read and the two method calls also fail on a missing or non-OK response.
 */
using Dlms.Client.Common.Enums;
using Dlms.Client.DlmsObjectModels;
using Dlms.InteractionLevel.DlmsObjectModels.Enums.Security;
using Dlms.InteractionLevel.DlmsObjectModels.Objects;

namespace Dlms.InteractionLevel.DriverSystem.Services.Stem;

public class StemSecuritySettings : ISecuritySettings
{
    public async Task<SecuritySetupModel> Read(DlmsManager dlmsManager)
    {
        var securitySetup = dlmsManager.Objects.GetObject<DlmsSecuritySetup>(SpodesObject.CurrentConnectionSecuritySetup);
        if (securitySetup == null)
            return null;
        // Requests indices 2, 3, 4 and 5 in one UpdateValues call. The model below is built from
        // the object's own properties, so it is returned only after an OK response.
        var response = await securitySetup.UpdateValues(dlmsManager, new byte[] { 2, 3, 4, 5 });
        if (response == null)
            return null;
        if (!response.IsOk)
            return null;
        return new SecuritySetupModel(securitySetup.SecurityPolicy.Value, securitySetup.SecuritySuite.Value, securitySetup.ClientSystemTitle.Value, securitySetup.ServerSystemTitle.Value);
    }

    public async Task<bool> SetSecurityPolicy(DlmsManager dlmsManager, SecurityPolicy policy)
    {
        var securitySetup = dlmsManager.Objects.GetObject<DlmsSecuritySetup>(SpodesObject.CurrentConnectionSecuritySetup);
        if (securitySetup == null)
            return false;
        // The policy is placed in the method's Parameter before Execute is called with that
        // method's Index. GlobalKeyTransfer below follows the same pattern.
        securitySetup.SetSecurityPolicy.Parameter = policy;
        var resposne = await securitySetup.Execute(dlmsManager, securitySetup.SetSecurityPolicy.Index);
        if (resposne == null)
            return false;
        return resposne.IsOk;
    }

    public async Task<bool> SetSecuritySuite(DlmsManager dlmsManager, SecuritySuite suite)
    {
        var securitySetup = dlmsManager.Objects.GetObject<DlmsSecuritySetup>(SpodesObject.CurrentConnectionSecuritySetup);

        if (securitySetup == null)
            return false;
        // The suite is set on the local object before the write, so it stays changed locally even
        // when WriteIfAvailable reports false.
        securitySetup.SecuritySuite.Value = suite;
        return await securitySetup.SecuritySuite.WriteIfAvailable(securitySetup, dlmsManager, new(suite));
    }

    public async Task<bool> GlobalKeyTransfer(DlmsManager dlmsManager, GlobalKeyTransferOptions options)
    {
        var securitySetup = dlmsManager.Objects.GetObject<DlmsSecuritySetup>(SpodesObject.CurrentConnectionSecuritySetup);

        if (securitySetup == null)
            return false;
        securitySetup.GlobalKeyTransfer.Parameter = options;
        var res = await securitySetup.Execute(dlmsManager, securitySetup.GlobalKeyTransfer.Index);
        if (res == null)
            return false;
        return res.IsOk;
    }
}

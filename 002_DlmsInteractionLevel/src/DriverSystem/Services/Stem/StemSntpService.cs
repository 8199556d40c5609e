/*
 * Manages SNTP synchronization through three objects: the NTP setup object, a byte-valued attempts
 * object and a DlmsTime-valued synchronization time object. IsSupported, Read and Write require
 * all three to be present, while Sync needs only the setup object. Read refreshes the objects and
 * copies their values into an SntpModel. Write copies a model into the objects and then sends
 * them. Each stops at the first response that is not OK.
 */
using Dlms.Client.DlmsObjectModels;
using Dlms.Client.Types.Date;
using Dlms.InteractionLevel.DlmsObjectModels.Objects;
using Dlms.InteractionLevel.DriverSystem.Services.Models.Sntp;

namespace Dlms.InteractionLevel.DriverSystem.Services.Stem;

public class StemSntpService : ISntpService
{
    public bool IsSupported(DlmsManager dlmsManager)
    {
        // This is only a presence check in the object list; no device request is made.
        return GetDlmsNtpSetup(dlmsManager) != null && GetSntpAttempts(dlmsManager) != null && GetSntpSynchronizationTime(dlmsManager) != null;

    }
    private DlmsNtpSetup GetDlmsNtpSetup(DlmsManager dlmsManager)
    {
        return dlmsManager.Objects.GetObject<DlmsNtpSetup>(SpodesObject.SntpSetup);
    }
    private DlmsData<byte> GetSntpAttempts(DlmsManager dlmsManager)
    {
        return dlmsManager.Objects.GetObject<DlmsData<byte>>(SpodesObject.SntpAttempts);
    }
    private DlmsData<DlmsTime> GetSntpSynchronizationTime(DlmsManager dlmsManager)
    {
        return dlmsManager.Objects.GetObject<DlmsData<DlmsTime>>(SpodesObject.SntpSynchronizationTime);
    }
    public async Task<SntpModel?> Read(DlmsManager dlmsManager)
    {
        var ntpSetupObj = GetDlmsNtpSetup(dlmsManager);
        var sntpAttemptsObj = GetSntpAttempts(dlmsManager);
        var sntpSynchronizationTimeObj = GetSntpSynchronizationTime(dlmsManager);
        if (ntpSetupObj is null || sntpAttemptsObj is null || sntpSynchronizationTimeObj is null)
        {
            return null;
        }
        // The setup object is refreshed for indices 2, 3 and 4, then each data object for index 2.
        // The model below takes Activated, ServerAddress and Port from the refreshed setup object.
        var ntpSetupObjResponse = await ntpSetupObj.UpdateValues(dlmsManager, new byte[] { 2, 3, 4 });
        if (!ntpSetupObjResponse.IsOk)
        {
            return null;
        }
        var sntpAttemptsResponse = await sntpAttemptsObj.UpdateValues(dlmsManager, new byte[] { 2 });
        if (!sntpAttemptsResponse.IsOk)
        {
            return null;
        }
        var sntpSynchronizationTimeResponse = await sntpSynchronizationTimeObj.UpdateValues(dlmsManager, new byte[] { 2 });
        if (!sntpSynchronizationTimeResponse.IsOk)
        {
            return null;
        }
        return new SntpModel(ntpSetupObj.Activated.Value, ntpSetupObj.ServerAddress.Value, ntpSetupObj.Port.Value, sntpAttemptsObj.Value.Value, sntpSynchronizationTimeObj.Value.Value);
    }

    public async Task<bool> Write(DlmsManager dlmsManager, SntpModel model)
    {
        var ntpSetupObj = GetDlmsNtpSetup(dlmsManager);
        var sntpAttemptsObj = GetSntpAttempts(dlmsManager);
        var sntpSynchronizationTimeObj = GetSntpSynchronizationTime(dlmsManager);
        if (ntpSetupObj is null || sntpAttemptsObj is null || sntpSynchronizationTimeObj is null)
        {
            return false;
        }
        // All five values are assigned to the local objects before any write, and WriteValues
        // below sends the same index lists that Read refreshes. If a later write fails, the
        // earlier ones have already been sent and false is returned.
        ntpSetupObj.Port.Value = model.Port;
        ntpSetupObj.ServerAddress.Value = model.ServerAddress;
        ntpSetupObj.Activated.Value = model.Activated;
        sntpAttemptsObj.Value.Value = model.Attempts;
        sntpSynchronizationTimeObj.Value.Value = model.SynchronizationTime;

        var ntpSetupObjResponse = await ntpSetupObj.WriteValues(dlmsManager, new byte[] { 2, 3, 4 });
        if (!ntpSetupObjResponse.IsOk)
        {
            return false;
        }
        var sntpAttemptsResponse = await sntpAttemptsObj.WriteValues(dlmsManager, new byte[] { 2 });
        if (!sntpAttemptsResponse.IsOk)
        {
            return false;
        }
        var sntpSynchronizationTimeResponse = await sntpSynchronizationTimeObj.WriteValues(dlmsManager, new byte[] { 2 });
        if (!sntpSynchronizationTimeResponse.IsOk)
        {
            return false;
        }
        return true;
    }

    public async Task<bool> Sync(DlmsManager dlmsManager)
    {

        var ntpSetupObj = GetDlmsNtpSetup(dlmsManager);
        if (ntpSetupObj is null)
        {
            return false;
        }
        // Invokes method 1 of the setup object; the result is simply whether the response is OK.
        var res = await ntpSetupObj.Execute(dlmsManager, 1);

        return res.IsOk;
    }

}

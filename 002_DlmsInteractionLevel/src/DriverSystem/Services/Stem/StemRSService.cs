/*
 * Reads and writes the settings of two serial ports through the meter's object list. For each
 * port, an HDLC setup object supplies the inactivity timeout, inter-character timeout,
 * communication speed and device address, and a separate ushort data object supplies a timeout.
 * Read and Write both look each object up afresh, skip any object the lookup returns null for, and
 * handle the first port before the second. Each stops at the first step that reports failure.
 */
using Dlms.Client.DlmsObjectModels;
using Dlms.InteractionLevel.DlmsObjectModels.Objects;
using Dlms.InteractionLevel.DriverSystem.Services.Models.Rs;

namespace Dlms.InteractionLevel.DriverSystem.Services.Stem;
public class StemRSService : IRsService
{
    /// <summary>
    /// Builds one RsModels and lets each attribute's Read fill the matching field of FirstRS or
    /// SecondRS, so a port whose objects are absent keeps the model's initial values. A single
    /// false from any read discards the whole result and returns null, even when the other port was
    /// read without trouble.
    /// </summary>
    public async Task<RsModels> Read(DlmsManager dlmsManager)
    {
        var rsModels = new RsModels();
        var rs1 = dlmsManager.Objects.GetObject<DlmsHdlcSetup>(SpodesObject.Rs1Settings);
        if (rs1 != null)
        {
            // Attributes are read one after another in this fixed order. A failure here stops the
            // request for the remaining attributes of this port and for all of the second port.
            if (!await rs1.InactivityTimeout.Read(rs1, dlmsManager, rsModels.FirstRS.InactivityTimeout))
                return null;
            if (!await rs1.InterCharachterTimeout.Read(rs1, dlmsManager, rsModels.FirstRS.InterCharachterTimeout))
                return null;
            if (!await rs1.CommunicationSpeed.Read(rs1, dlmsManager, rsModels.FirstRS.CommunicationSpeed))
                return null;
            if (!await rs1.DeviceAddress.Read(rs1, dlmsManager, rsModels.FirstRS.DeviceAddress))
                return null;
        }
        var rs2 = dlmsManager.Objects.GetObject<DlmsHdlcSetup>(SpodesObject.Rs2Settings);
        if (rs2 != null)
        {
            if (!await rs2.InactivityTimeout.Read(rs2, dlmsManager, rsModels.SecondRS.InactivityTimeout))
                return null;
            if (!await rs2.InterCharachterTimeout.Read(rs2, dlmsManager, rsModels.SecondRS.InterCharachterTimeout))
                return null;
            if (!await rs2.CommunicationSpeed.Read(rs2, dlmsManager, rsModels.SecondRS.CommunicationSpeed))
                return null;
            if (!await rs2.DeviceAddress.Read(rs2, dlmsManager, rsModels.SecondRS.DeviceAddress))
                return null;
        }
        // The per-port timeout is a separate data object, read after both HDLC setups, and it
        // fills the same FirstRS model that receives the port's HDLC attributes.
        var rs1TimeoutObj = dlmsManager.Objects.GetObject<DlmsData<ushort>>(SpodesObject.Rs1Timeout);
        if (rs1TimeoutObj != null)
        {
            if (!await rs1TimeoutObj.Value.Read(rs1TimeoutObj, dlmsManager, rsModels.FirstRS.Timeout))
                return null;
        }
        var rs2TimeoutObj = dlmsManager.Objects.GetObject<DlmsData<ushort>>(SpodesObject.Rs2Timeout);
        if (rs2TimeoutObj != null)
        {
            if (!await rs2TimeoutObj.Value.Read(rs2TimeoutObj, dlmsManager, rsModels.SecondRS.Timeout))
                return null;
        }
        return rsModels;
    }
    /// <summary>
    /// Sends the model's values port by port in the same order as Read, passing each field to
    /// WriteIfAvailable. It returns false at the first write that reports failure, and writes made
    /// before that point have already been sent. It returns true when every object found was
    /// handled, including when none is found.
    /// </summary>
    public async Task<bool> Write(DlmsManager dlmsManager, RsModels model)
    {

        var rs1 = dlmsManager.Objects.GetObject<DlmsHdlcSetup>(SpodesObject.Rs1Settings);
        if (rs1 != null)
        {
            if (!await rs1.InactivityTimeout.WriteIfAvailable(rs1, dlmsManager, model.FirstRS.InactivityTimeout))
                return false;
            if (!await rs1.InterCharachterTimeout.WriteIfAvailable(rs1, dlmsManager, model.FirstRS.InterCharachterTimeout))
                return false;
            if (!await rs1.CommunicationSpeed.WriteIfAvailable(rs1, dlmsManager, model.FirstRS.CommunicationSpeed))
                return false;
            if (!await rs1.DeviceAddress.WriteIfAvailable(rs1, dlmsManager, model.FirstRS.DeviceAddress))
                return false;
        }
        var rs2 = dlmsManager.Objects.GetObject<DlmsHdlcSetup>(SpodesObject.Rs2Settings);
        if (rs2 != null)
        {
            if (!await rs2.InactivityTimeout.WriteIfAvailable(rs2, dlmsManager, model.SecondRS.InactivityTimeout))
                return false;
            if (!await rs2.InterCharachterTimeout.WriteIfAvailable(rs2, dlmsManager, model.SecondRS.InterCharachterTimeout))
                return false;
            if (!await rs2.CommunicationSpeed.WriteIfAvailable(rs2, dlmsManager, model.SecondRS.CommunicationSpeed))
                return false;
            if (!await rs2.DeviceAddress.WriteIfAvailable(rs2, dlmsManager, model.SecondRS.DeviceAddress))
                return false;
        }
        var rs1TimeoutObj = dlmsManager.Objects.GetObject<DlmsData<ushort>>(SpodesObject.Rs1Timeout);
        if (rs1TimeoutObj != null)
        {
            if (!await rs1TimeoutObj.Value.WriteIfAvailable(rs1TimeoutObj, dlmsManager, model.FirstRS.Timeout))
                return false;
        }
        var rs2TimeoutObj = dlmsManager.Objects.GetObject<DlmsData<ushort>>(SpodesObject.Rs2Timeout);
        if (rs2TimeoutObj != null)
        {
            if (!await rs2TimeoutObj.Value.WriteIfAvailable(rs2TimeoutObj, dlmsManager, model.SecondRS.Timeout))
                return false;
        }

        return true;
    }
}

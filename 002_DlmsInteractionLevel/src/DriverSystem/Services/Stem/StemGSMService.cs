/*
 * Reads, writes and resets a meter's GSM/GPRS settings. Each DLMS object is looked up in the
 * DlmsManager's object list by its SpodesObject key, and values move one attribute at a time
 * between the meter and a GsmModel. Objects the list lacks are skipped, so the model carries only
 * what this meter exposes. Read and Write stop at the first failed exchange: Read then returns
 * null, and Write returns false. APN and communication-parameter strings pass through the Stem
 * parse and serialize helpers of their model types, and every other value goes straight into a
 * model field.
 */
using Dlms.Client.DlmsObjectModels;
using Dlms.InteractionLevel.DlmsObjectModels;
using Dlms.InteractionLevel.DlmsObjectModels.Objects;
using Dlms.InteractionLevel.DriverSystem.Services.Models.GSM;

namespace Dlms.InteractionLevel.DriverSystem.Services.Stem
{
    public class StemGSMService : IGSMService
    {
        /// <summary>
        /// Fills a GsmModel in a fixed order: the APN for each SIM, communication parameters,
        /// diagnostics, client and server IPv4 addresses, server TCP/UDP settings, HDLC timeouts,
        /// IMEI, the second-SIM SMS centre and the active SIM. Each read is awaited before the next
        /// one starts.
        /// </summary>
        public async Task<GsmModel> Read(DlmsManager dlmsManager)
        {
            var result = new GsmModel();

            // The `is { }` pattern checks for null and binds the variable in one step. When the
            // list has no GPRS setup object, this block is skipped and result.APN stays as
            // GsmModel built it.
            if (dlmsManager.Objects.GetObject<DlmsGprsSetup>(SpodesObject.GsmGprsSetup) is
                { } gsmGprlSetup)
            {
                // The APN goes into a temporary string value instead of into result.APN, because
                // the raw string must pass through ApnModel.ParseStem before Init stores it.
                var meterValue = new MeterValue<string>();
                // A false from any attribute read discards the whole model, so the caller gets
                // null rather than a model with only some fields set.
                if (!await gsmGprlSetup.APN.Read(gsmGprlSetup, dlmsManager, meterValue)) return null;
                result.APN.Init(ApnModel.ParseStem(meterValue));
            }

            // The second SIM has its own GPRS setup object and follows the same parse path. If
            // that object is absent, APNSecondSim is left untouched.
            if (dlmsManager.Objects.GetObject<DlmsGprsSetup>(SpodesObject.GsmGprsSetupSecondSim)
                    is { } gsmSecondGprlSetup)
            {
                var meterValue = new MeterValue<string>();
                if (!await gsmSecondGprlSetup.APN.Read(gsmSecondGprlSetup, dlmsManager, meterValue)) return null;
                result.APNSecondSim.Init(ApnModel.ParseStem(meterValue));
            }

            // The communication parameters register holds a single string that
            // CommunicationParametersModel.ParseStem turns into the model part, using the same
            // temporary-value pattern as the APN reads.
            if (dlmsManager.Objects.GetObject<DlmsNotNumberRegister<string>>(SpodesObject.GsmCommunicationParameters) is
                { } gsmCommunicationParameters)
            {
                var meterValue = new MeterValue<string>();
                if (!await gsmCommunicationParameters.Value.Read(gsmCommunicationParameters, dlmsManager, meterValue))
                    return null;
                result.CommunicationParameters.Init(CommunicationParametersModel.ParseStem(meterValue));
            }


            // The four diagnostic attributes are read straight into model fields. If, for example,
            // Status fails after CellInfo and Operator succeeded, the method still returns null
            // and those two values are lost with result.
            if (dlmsManager.Objects.GetObject<DlmsGSMDiagnostic>(SpodesObject.GsmDiagnostic) is { } diagnostic)
            {
                if (!await diagnostic.CellInfo.Read(diagnostic, dlmsManager, result.CellInfo))
                    return null;
                if (!await diagnostic.Operator.Read(diagnostic, dlmsManager, result.Operator))
                    return null;
                if (!await diagnostic.Status.Read(diagnostic, dlmsManager, result.Status))
                    return null;

                if (!await diagnostic.CircuitSwitchStatus.Read(diagnostic, dlmsManager,
                    result.CircuitSwitchStatus))
                    return null;
            }



            if (dlmsManager.Objects.GetObject<DlmsIp4Setup>(SpodesObject.GsmClientIp4Setup) is
                { } gsmClientIp4Setup)
            {
                if (!await gsmClientIp4Setup.IPAddress.Read(gsmClientIp4Setup, dlmsManager, result.ClientIP))
                    return null;
            }

            if (dlmsManager.Objects.GetObject<DlmsIp4Setup>(SpodesObject.GsmServerIp4Setup) is
                { } gsmServerIp4Setup)
            {
                if (!await gsmServerIp4Setup.IPAddress.Read(gsmServerIp4Setup, dlmsManager, result.ServerIP))
                    return null;
            }

            if (dlmsManager.Objects.GetObject<DlmsTcpUdpSetup>(SpodesObject.GsmServerTcpUdpSetup) is
                { } gsmServerTcpUdpSetup)
            {
                if (!await gsmServerTcpUdpSetup.Port.Read(gsmServerTcpUdpSetup, dlmsManager, result.ServerModePort))
                    return null;

                if (!await gsmServerTcpUdpSetup.InactivityTimeout.Read(gsmServerTcpUdpSetup, dlmsManager,
                    result.ServerModeInactivityTimeout))
                    return null;
            }

            if (dlmsManager.Objects.GetObject<DlmsHdlcSetup>(SpodesObject.GsmHdlcSettings)
                    is { } gsmHdlcSettings)
            {
                // The HDLC object's InactivityTimeout attribute lands in InterFrameTimeout, so the
                // model name and the attribute name differ here and in Write.
                if (!await gsmHdlcSettings.InactivityTimeout.Read(gsmHdlcSettings, dlmsManager,
                    result.InterFrameTimeout))
                    return null;

                if (!await gsmHdlcSettings.InterCharachterTimeout.Read(gsmHdlcSettings, dlmsManager,
                    result.InterCharachterTimeout))
                    return null;
            }

            if (dlmsManager.Objects.GetObject<DlmsData<string>>(SpodesObject.GsmIMEI) is { } imei)
            {
                if (!await imei.Value.Read(imei, dlmsManager, result.IMEI)) 
                    return null;
            }
            
            
            if (dlmsManager.Objects.GetObject<DlmsData<string>>(SpodesObject.GsmSecondSimSmsCenter) is { } secondSimSmsCenter)
            {
                if (!await secondSimSmsCenter.Value.Read(secondSimSmsCenter, dlmsManager, result.SecondSimSmsCenter)) 
                    return null;
            }

            if (dlmsManager.Objects.GetObject<DlmsData<byte>>(SpodesObject.GsmActiveSim) is { } activeSim)
            {
                if (!await activeSim.Value.Read(activeSim, dlmsManager, result.ActiveSim)) 
                    return null;
            }

            // Reaching this point means every object present was read successfully. Absent objects
            // leave their fields as GsmModel created them.
            return result;
        }


        /// <summary>
        /// Invokes the Reset method of the communication parameters object at the index that
        /// Reset.Index supplies, and reports result.IsOk. It returns false when the object list has
        /// no such object.
        /// </summary>
        public async Task<bool> Reset(DlmsManager dlmsManager)
        {
            if (dlmsManager.Objects.GetObject<DlmsNotNumberRegister<string>>(SpodesObject.GsmCommunicationParameters) is
               { } gsmCommunicationParameters)
            {
                var result = await gsmCommunicationParameters.Execute(dlmsManager, gsmCommunicationParameters.Reset.Index);
                return result.IsOk;
            }

            return false;
        }

        /// <summary>
        /// Sends model values back one attribute at a time and returns false at the first failed
        /// write. Writes that already went through are not undone here. Diagnostics, server IP,
        /// IMEI and active SIM are filled by Read but not written by this method.
        /// </summary>
        public async Task<bool> Write(DlmsManager dlmsManager, GsmModel model)
        {
            if (dlmsManager.Objects.GetObject<DlmsGprsSetup>(SpodesObject.GsmGprsSetup) is { } gsmGprlSetup)
            {

                // The APN is serialized by ApnModel.ToStemMeterValue, mirroring the ParseStem step
                // in Read, before WriteIfAvailable sends it.
                if (!await gsmGprlSetup.APN.WriteIfAvailable(gsmGprlSetup, dlmsManager,
                    ApnModel.ToStemMeterValue(model.APN))) return false;
            }

            if (dlmsManager.Objects.GetObject<DlmsGprsSetup>(SpodesObject.GsmGprsSetupSecondSim)
                    is { } gsmSecondGprlSetup)
            {

                if (!await gsmSecondGprlSetup.APN.WriteIfAvailable(gsmSecondGprlSetup, dlmsManager,
                    ApnModel.ToStemMeterValue(model.APNSecondSim))) return false;
            }

            if (dlmsManager.Objects.GetObject<DlmsNotNumberRegister<string>>(SpodesObject.GsmCommunicationParameters) is
                { } gsmCommunicationParameters)
            {
                if (!await gsmCommunicationParameters.Value.WriteIfAvailable(gsmCommunicationParameters, dlmsManager,
                    CommunicationParametersModel.ToStemMeterValue(model.CommunicationParameters)))
                    return false;
            }

            if (dlmsManager.Objects.GetObject<DlmsIp4Setup>(SpodesObject.GsmClientIp4Setup) is
                { } gsmClientIp4Setup)
            {
                if (!await gsmClientIp4Setup.IPAddress.WriteIfAvailable(gsmClientIp4Setup, dlmsManager, model.ClientIP))
                    return false;
            }

            if (dlmsManager.Objects.GetObject<DlmsTcpUdpSetup>(SpodesObject.GsmServerTcpUdpSetup) is
                { } gsmServerTcpUdpSetup)
            {
                if (!await gsmServerTcpUdpSetup.Port.WriteIfAvailable(gsmServerTcpUdpSetup, dlmsManager,
                    model.ServerModePort))
                    return false;

                if (!await gsmServerTcpUdpSetup.InactivityTimeout.WriteIfAvailable(gsmServerTcpUdpSetup, dlmsManager,
                    model.ServerModeInactivityTimeout))
                    return false;
            }
            
            if (dlmsManager.Objects.GetObject<DlmsHdlcSetup>(SpodesObject.GsmHdlcSettings)
                    is { } gsmHdlcSettings)
            {
                // InterFrameTimeout goes back into the HDLC InactivityTimeout attribute, matching
                // the mapping used in Read.
                if (!await gsmHdlcSettings.InactivityTimeout.WriteIfAvailable(gsmHdlcSettings, dlmsManager,
                    model.InterFrameTimeout))
                    return false;

                if (!await gsmHdlcSettings.InterCharachterTimeout.WriteIfAvailable(gsmHdlcSettings, dlmsManager,
                    model.InterCharachterTimeout))
                    return false;
            }
            
            if (dlmsManager.Objects.GetObject<DlmsData<string>>(SpodesObject.GsmSecondSimSmsCenter) is { } secondSimSmsCenter)
            {
                if (!await secondSimSmsCenter.Value.WriteIfAvailable(secondSimSmsCenter, dlmsManager, model.SecondSimSmsCenter)) 
                    return false;
            }

            // True means every WriteIfAvailable call for the objects present returned true. This
            // includes the case where none of the objects exist.
            return true;
        }
    }
}

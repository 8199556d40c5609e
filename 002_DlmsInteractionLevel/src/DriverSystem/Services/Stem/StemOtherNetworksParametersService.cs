/*
 * Reads a fixed group of network measurements into one OtherNetworksParametersModel: maximum
 * active power for phases A, B and C and for any phase, active power over a period, and
 * temperature. Each object is looked up separately and skipped when the meter's object list lacks
 * it, so its field keeps the model's default. The reads run in a fixed order, and the first
 * failure returns null, so no partial model leaves the method.
 */
using Dlms.Client.DlmsObjectModels;
using Dlms.InteractionLevel.DlmsObjectModels.Objects;
using Dlms.InteractionLevel.DriverSystem.Services.Models.NetworkParameters;
using System;
using System.Threading.Tasks;

namespace Dlms.InteractionLevel.DriverSystem.Services.Stem
{
    public class StemOtherNetworksParametersService : IOtherNetworksParametersService
    {
        /// <summary>
        /// The model is filled in place: each Read call fills the field passed to it.
        /// </summary>
        public async Task<OtherNetworksParametersModel?> Read(DlmsManager dlmsManager)
        {
            OtherNetworksParametersModel networksParameters = new OtherNetworksParametersModel();
            DlmsNumberRegister? maximumActivePowerPhaseA = dlmsManager.Objects.GetObject<DlmsNumberRegister>(SpodesObject.MaximumActivePowerPhaseA);
            if (maximumActivePowerPhaseA != null)
            {
                if (!await maximumActivePowerPhaseA.Read(dlmsManager, networksParameters.MaximumActivePowerPhaseA))
                {
                    return null;
                }
            }

            DlmsNumberRegister? maximumActivePowerPhaseB = dlmsManager.Objects.GetObject<DlmsNumberRegister>(SpodesObject.MaximumActivePowerPhaseB);
            if (maximumActivePowerPhaseB != null)
            {
                if (!await maximumActivePowerPhaseB.Read(dlmsManager, networksParameters.MaximumActivePowerPhaseB))
                {
                    return null;
                }
            }

            DlmsNumberRegister? maximumActivePowerPhaseC = dlmsManager.Objects.GetObject<DlmsNumberRegister>(SpodesObject.MaximumActivePowerPhaseC);
            if (maximumActivePowerPhaseC != null)
            {
                if (!await maximumActivePowerPhaseC.Read(dlmsManager, networksParameters.MaximumActivePowerPhaseC))
                {
                    return null;
                }
            }

            DlmsNumberRegister? maximumActivePowerAnyPhase = dlmsManager.Objects.GetObject<DlmsNumberRegister>(SpodesObject.MaximumActivePowerAnyPhase);
            if (maximumActivePowerAnyPhase != null)
            {
                if (!await maximumActivePowerAnyPhase.Read(dlmsManager, networksParameters.MaximumActivePowerAnyPhase))
                {
                    return null;
                }
            }

            // Unlike the others, this value comes from a demand register rather than a number
            // register, though its Read has the same call shape and failure handling.
            DlmsDemandRegister? activePowerForPeriod = dlmsManager.Objects.GetObject<DlmsDemandRegister>(SpodesObject.ActivePowerForPeriod);
            if (activePowerForPeriod != null)
            {
                if (!await activePowerForPeriod.Read(dlmsManager, networksParameters.ActivePowerForPeriod))
                {
                    return null;
                }
            }

            // Temperature is read last, so any earlier failure means it is never requested.
            DlmsNumberRegister? temperature = dlmsManager.Objects.GetObject<DlmsNumberRegister>(SpodesObject.Temperature);
            if (temperature != null)
            {
                if (!await temperature.Read(dlmsManager, networksParameters.Temperature))
                {
                    return null;
                }
            }

            return networksParameters;
        }
    }
}

/*
 * Reads and writes a meter's IEC threshold settings: six absolute and six relative number
 * registers, a transformation-coefficient flag and timezone settings. Each object is looked up in
 * the DlmsManager's object list by its SpodesObject key, and objects the list lacks are skipped,
 * leaving their model fields as IECModel set them. Both methods walk the objects in the same order
 * and stop at the first failure: Read returns null and Write returns false. After every read
 * succeeds, Read tags each relative threshold value with an extra Hundred scaler, and Write
 * applies no matching step of its own.
 */
using Dlms.Client.DlmsObjectModels;
using Dlms.InteractionLevel.DlmsObjectModels.Objects;
using Dlms.InteractionLevel.DriverSystem.Services.Models.IEC;

namespace Dlms.InteractionLevel.DriverSystem.Services.Stem
{
    public class StemIECService : IIECService
    {
        /// <summary>
        /// Builds an IECModel from the meter, awaiting each read before the next one begins.
        /// </summary>
        public async Task<IECModel> Read(DlmsManager dlmsManager)
        {
            var result = new IECModel();

            // Number registers are read through the register's own Read(dlmsManager, target). The
            // bool and timezone objects further down instead read their Value attribute and pass
            // in the owning object.
            if (dlmsManager.Objects.GetObject<DlmsNumberRegister>(SpodesObject.IECAbsoluteVoltageThreshold) is
                { } iecAbsoluteVoltageThreshold)
            {
                // One failed register read throws away everything gathered so far, so the caller
                // receives null and never a partial model.
                if (!await iecAbsoluteVoltageThreshold.Read(dlmsManager, result.AbsoluteVoltageThreshold))
                    return null;
            }

            if (dlmsManager.Objects.GetObject<DlmsNumberRegister>(SpodesObject.IECAbsoluteAmperageThreshold) is
                { } iecAbsoluteAmperageThreshold)
            {
                if (!await iecAbsoluteAmperageThreshold.Read(dlmsManager, result.AbsoluteAmperageThreshold))
                    return null;
            }

            if (dlmsManager.Objects.GetObject<DlmsNumberRegister>(SpodesObject.IECAbsoluteFrequencyThreshold) is
                { } iecAbsoluteFrequencyThreshold)
            {
                if (!await iecAbsoluteFrequencyThreshold.Read(dlmsManager, result.AbsoluteFrequencyThreshold))
                    return null;
            }

            if (dlmsManager.Objects.GetObject<DlmsNumberRegister>(SpodesObject.IECAbsoluteActivePowerThreshold) is
                { } iecAbsoluteActivePowerThreshold)
            {
                if (!await iecAbsoluteActivePowerThreshold.Read(dlmsManager, result.AbsoluteActivePowerThreshold))
                    return null;
            }

            if (dlmsManager.Objects.GetObject<DlmsNumberRegister>(SpodesObject.IECAbsoluteReactivePowerThreshold) is
                { } iecAbsoluteReactivePowerThreshold)
            {
                if (!await iecAbsoluteReactivePowerThreshold.Read(dlmsManager, result.AbsoluteReactivePowerThreshold))
                    return null;
            }

            // Full power is the last absolute threshold. The registers that follow are the
            // relative set that gets rescaled at the end of this method.
            if (dlmsManager.Objects.GetObject<DlmsNumberRegister>(SpodesObject.IECAbsoluteFullPowerThreshold) is
                { } iecAbsoluteFullPowerThreshold)
            {
                if (!await iecAbsoluteFullPowerThreshold.Read(dlmsManager, result.AbsoluteFullPowerThreshold))
                    return null;
            }


            // Relative thresholds are read exactly like the absolute ones. Their scaler is changed
            // only after all reads have finished.
            if (dlmsManager.Objects.GetObject<DlmsNumberRegister>(SpodesObject.IECRelativeVoltageThreshold) is
                { } iecRelativeVoltageThreshold)
            {
                if (!await iecRelativeVoltageThreshold.Read(dlmsManager, result.RelativeVoltageThreshold))
                    return null;
            }

            if (dlmsManager.Objects.GetObject<DlmsNumberRegister>(SpodesObject.IECRelativeAmperageThreshold) is
                { } iecRelativeAmperageThreshold)
            {
                if (!await iecRelativeAmperageThreshold.Read(dlmsManager, result.RelativeAmperageThreshold))
                    return null;
            }

            if (dlmsManager.Objects.GetObject<DlmsNumberRegister>(SpodesObject.IECRelativeFrequencyThreshold) is
                { } iecRelativeFrequencyThreshold)
            {
                if (!await iecRelativeFrequencyThreshold.Read(dlmsManager, result.RelativeFrequencyThreshold))
                    return null;
            }

            if (dlmsManager.Objects.GetObject<DlmsNumberRegister>(SpodesObject.IECRelativeActivePowerThreshold) is
                { } iecRelativeActivePowerThreshold)
            {
                if (!await iecRelativeActivePowerThreshold.Read(dlmsManager, result.RelativeActivePowerThreshold))
                    return null;
            }

            if (dlmsManager.Objects.GetObject<DlmsNumberRegister>(SpodesObject.IECRelativeReactivePowerThreshold) is
                { } iecRelativeReactivePowerThreshold)
            {
                if (!await iecRelativeReactivePowerThreshold.Read(dlmsManager, result.RelativeReactivePowerThreshold))
                    return null;
            }

            // If this last relative read fails, none of the scaler assignments below run, because
            // the method has already returned null.
            if (dlmsManager.Objects.GetObject<DlmsNumberRegister>(SpodesObject.IECRelativeFullPowerThreshold) is
                { } iecRelativeFullPowerThreshold)
            {
                if (!await iecRelativeFullPowerThreshold.Read(dlmsManager, result.RelativeFullPowerThreshold))
                    return null;
            }

            // The transformation-coefficient flag is a bool data object, read through its Value
            // attribute into IsTransformationCoefficientApplied.
            if (dlmsManager.Objects.GetObject<DlmsData<bool>>(SpodesObject.IECTransformationCoefficientApplied) is
                { } iecTransformationCoeficientApplied)
            {
                if (!await iecTransformationCoeficientApplied.Value.Read(iecTransformationCoeficientApplied,
                    dlmsManager, result.IsTransformationCoefficientApplied))
                    return null;
            }

            // Timezone settings are read as one IecTimezoneSettings value, not field by field.
            if (dlmsManager.Objects.GetObject<DlmsData<IecTimezoneSettings>>(SpodesObject.IECTimezoneSettings) is
                { } iecTimeZoneSettings)
            {
                if (!await iecTimeZoneSettings.Value.Read(iecTimeZoneSettings, dlmsManager, result.TimezoneSettings))
                    return null;
            }

            // Each relative threshold that received a value is tagged with
            // AdditionalScaler.Hundred, while absolute thresholds keep the scaling they were read
            // with. The null check skips thresholds left without a value, since setting a member
            // on a null Value would throw a NullReferenceException.
            if (result.RelativeVoltageThreshold.Value != null)
                result.RelativeVoltageThreshold.Value.AdditionalScaler = AdditionalScaler.Hundred;

            if (result.RelativeAmperageThreshold.Value != null)
                result.RelativeAmperageThreshold.Value.AdditionalScaler = AdditionalScaler.Hundred;

            if (result.RelativeFrequencyThreshold.Value != null)
                result.RelativeFrequencyThreshold.Value.AdditionalScaler = AdditionalScaler.Hundred;

            if (result.RelativeActivePowerThreshold.Value != null)
                result.RelativeActivePowerThreshold.Value.AdditionalScaler = AdditionalScaler.Hundred;

            if (result.RelativeReactivePowerThreshold.Value != null)
                result.RelativeReactivePowerThreshold.Value.AdditionalScaler = AdditionalScaler.Hundred;

            if (result.RelativeFullPowerThreshold.Value != null)
                result.RelativeFullPowerThreshold.Value.AdditionalScaler = AdditionalScaler.Hundred;
            

            // Reaching this point means every present object was read, and each relative threshold
            // that has a value carries the extra scaler.
            return result;
        }

        /// <summary>
        /// Writes the same objects in the same order as Read and returns false at the first
        /// WriteIfAvailable that fails. Writes already made are not undone by this method.
        /// </summary>
        public async Task<bool> Write(DlmsManager dlmsManager, IECModel model)
        {
            if (dlmsManager.Objects.GetObject<DlmsNumberRegister>(SpodesObject.IECAbsoluteVoltageThreshold) is
                { } iecAbsoluteVoltageThreshold)
            {
                // Each register is written through its own WriteIfAvailable(dlmsManager, value). A
                // register missing from the object list is skipped, and its model value is not
                // sent.
                if (!await iecAbsoluteVoltageThreshold.WriteIfAvailable(dlmsManager, model.AbsoluteVoltageThreshold))
                    return false;
            }

            if (dlmsManager.Objects.GetObject<DlmsNumberRegister>(SpodesObject.IECAbsoluteAmperageThreshold) is
                { } iecAbsoluteAmperageThreshold)
            {
                if (!await iecAbsoluteAmperageThreshold.WriteIfAvailable(dlmsManager, model.AbsoluteAmperageThreshold))
                    return false;
            }

            if (dlmsManager.Objects.GetObject<DlmsNumberRegister>(SpodesObject.IECAbsoluteFrequencyThreshold) is
                { } iecAbsoluteFrequencyThreshold)
            {
                if (!await iecAbsoluteFrequencyThreshold.WriteIfAvailable(dlmsManager, model.AbsoluteFrequencyThreshold))
                    return false;
            }

            if (dlmsManager.Objects.GetObject<DlmsNumberRegister>(SpodesObject.IECAbsoluteActivePowerThreshold) is
                { } iecAbsoluteActivePowerThreshold)
            {
                if (!await iecAbsoluteActivePowerThreshold.WriteIfAvailable(dlmsManager, model.AbsoluteActivePowerThreshold))
                    return false;
            }

            if (dlmsManager.Objects.GetObject<DlmsNumberRegister>(SpodesObject.IECAbsoluteReactivePowerThreshold) is
                { } iecAbsoluteReactivePowerThreshold)
            {
                if (!await iecAbsoluteReactivePowerThreshold.WriteIfAvailable(dlmsManager,
                    model.AbsoluteReactivePowerThreshold))
                    return false;
            }

            if (dlmsManager.Objects.GetObject<DlmsNumberRegister>(SpodesObject.IECAbsoluteFullPowerThreshold) is
                { } iecAbsoluteFullPowerThreshold)
            {
                if (!await iecAbsoluteFullPowerThreshold.WriteIfAvailable(dlmsManager, model.AbsoluteFullPowerThreshold))
                    return false;
            }

            // Relative thresholds are passed exactly as they sit in the model, including any
            // AdditionalScaler that Read set. This method neither removes nor changes that scaler.
            if (dlmsManager.Objects.GetObject<DlmsNumberRegister>(SpodesObject.IECRelativeVoltageThreshold) is
                { } iecRelativeVoltageThreshold)
            {
                if (!await iecRelativeVoltageThreshold.WriteIfAvailable(dlmsManager, model.RelativeVoltageThreshold)) 
                    return false;
            }

            if (dlmsManager.Objects.GetObject<DlmsNumberRegister>(SpodesObject.IECRelativeAmperageThreshold) is
                { } iecRelativeAmperageThreshold)
            {
                if (!await iecRelativeAmperageThreshold.WriteIfAvailable(dlmsManager, model.RelativeAmperageThreshold)) 
                    return false;
            }

            if (dlmsManager.Objects.GetObject<DlmsNumberRegister>(SpodesObject.IECRelativeFrequencyThreshold)
                    is { } iecRelativeFrequencyThreshold)
            {
                if (!await iecRelativeFrequencyThreshold.WriteIfAvailable(dlmsManager, model.RelativeFrequencyThreshold))
                    return false;
            }

            if (dlmsManager.Objects.GetObject<DlmsNumberRegister>(SpodesObject.IECRelativeActivePowerThreshold)
                    is { } iecRelativeActivePowerThreshold)
            {
                if (!await iecRelativeActivePowerThreshold.WriteIfAvailable(dlmsManager,
                    model.RelativeActivePowerThreshold))
                    return false;
            }

            if (dlmsManager.Objects.GetObject<DlmsNumberRegister>(SpodesObject.IECRelativeReactivePowerThreshold)
                    is { } iecRelativeReactivePowerThreshold)
            {
                if (!await iecRelativeReactivePowerThreshold.WriteIfAvailable(dlmsManager,
                    model.RelativeReactivePowerThreshold))
                    return false;
            }

            if (dlmsManager.Objects.GetObject<DlmsNumberRegister>(SpodesObject.IECRelativeFullPowerThreshold)
                    is { } iecRelativeFullPowerThreshold)
            {
                if (!await iecRelativeFullPowerThreshold.WriteIfAvailable(dlmsManager, model.RelativeFullPowerThreshold))
                    return false;
            }

            // The bool and timezone values go through their Value attribute's WriteIfAvailable,
            // which takes the owning object as well, just as their reads do.
            if (dlmsManager.Objects.GetObject<DlmsData<bool>>(SpodesObject.IECTransformationCoefficientApplied) is
                { } iecTransformationCoeficientApplied)
            {
                if (!await iecTransformationCoeficientApplied.Value.WriteIfAvailable(iecTransformationCoeficientApplied,
                    dlmsManager,
                    model.IsTransformationCoefficientApplied))
                    return false;
            }

            // Timezone settings are written last, so a failure here returns false after every
            // threshold and the flag have already been sent.
            if (dlmsManager.Objects.GetObject<DlmsData<IecTimezoneSettings>>(SpodesObject.IECTimezoneSettings) is
                { } iecTimeZoneSettings)
            {
                if (!await iecTimeZoneSettings.Value.WriteIfAvailable(iecTimeZoneSettings, dlmsManager,
                    model.TimezoneSettings))
                    return false;
            }

            // True means every WriteIfAvailable call for the objects present returned true. This
            // includes the case where none of the IEC objects exist in the list.
            return true;
        }
    }
}

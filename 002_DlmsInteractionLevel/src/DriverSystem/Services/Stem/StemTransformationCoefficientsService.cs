/*
 * Reads and writes the current and voltage transformation coefficients. Each is kept on the meter
 * as a whole-number object plus an optional one-byte extension object, alongside an optional flag
 * object. Read refreshes each pair and combines it into a ScalableValue, and Write splits the
 * model's values back through WholePart and FractionalPart. The current and voltage whole-number
 * objects are required, while the extensions and the flag are skipped when absent. Current is
 * always handled before voltage, and a failure at any step stops the rest.
 */
using Dlms.Client.Common.Enums;
using Dlms.Client.DlmsObjectModels;
using Dlms.InteractionLevel.DataTypes;
using Dlms.InteractionLevel.DlmsObjectModels.Objects;
using Dlms.InteractionLevel.DriverSystem.Services.Models;

namespace Dlms.InteractionLevel.DriverSystem.Services.Stem;

public class StemTransformationCoefficientsService : ITransformationCoefficientsService
{
    public async Task<TransformationCoefficients?> Read(DlmsManager dlmsManager)
    {
        var result = new TransformationCoefficients();

        var coefficentAmperageObject = dlmsManager.Objects.GetObject<DlmsData<uint>>(SpodesObject.TransformationCoefficentAmperage);
        var coefficentAmperageExtObject = dlmsManager.Objects.GetObject<DlmsData<byte>>(SpodesObject.TransformationCoefficentAmperageExtended);
        // The extension stays 0 when the meter has no extension object. For example, a whole value
        // of 100 without an extension becomes ScalableValue(100, 0, 2, ...).
        byte amperageExt = 0;
        // The extension is looked up first, but a missing whole-number object fails the read
        // regardless of it.
        if (coefficentAmperageObject == null)
        {
            return null;
        }
        if (!await coefficentAmperageObject.UpdateValue(dlmsManager))
        {
            return null;
        }
        if (coefficentAmperageExtObject != null)
        {
            // Once the extension object exists, a failed read of it fails the whole method; it
            // does not fall back to 0.
            if (!await coefficentAmperageExtObject.UpdateValue(dlmsManager))
            {
                return null;
            }
            amperageExt = coefficentAmperageExtObject.Value!.Value;
        }
        var amperageCoefficent = coefficentAmperageObject.Value!.Value;
        // The argument 2, the default unit and AdditionalScaler.None are fixed here, and the
        // voltage coefficient below uses the same values.
        result.AmperageTransformationCoefficient = new ScalableValue(amperageCoefficent, amperageExt, 2, default(DlmsUnit), Client.DlmsObjectModels.AdditionalScaler.None);

        var coefficentVoltageObject = dlmsManager.Objects.GetObject<DlmsData<uint>>(SpodesObject.TransformationCoefficentVoltage);
        var coefficentVoltageExtObject = dlmsManager.Objects.GetObject<DlmsData<byte>>(SpodesObject.TransformationCoefficentVoltageExtended);
        byte voltageExt = 0;
        if (coefficentVoltageObject == null)
        {
            return null;
        }
        if (!await coefficentVoltageObject.UpdateValue(dlmsManager))
        {
            return null;
        }
        if (coefficentVoltageExtObject != null)
        {
            if (!await coefficentVoltageExtObject.UpdateValue(dlmsManager))
            {
                return null;
            }
            voltageExt = coefficentVoltageExtObject.Value!.Value;
        }
        var voltageCoefficent = coefficentVoltageObject.Value!.Value;
        result.VoltageTransformationCoefficient = new ScalableValue(voltageCoefficent, voltageExt, 2, default(DlmsUnit), Client.DlmsObjectModels.AdditionalScaler.None);

        // The flag is optional and read through its value's Read with the object passed back in.
        // Its result arrives through the model member it is given.
        var applyTransformationRatiosByMeter = dlmsManager.Objects.GetObject<DlmsData<bool>>(SpodesObject.ApplyTransformationRatiosByMeter);
        if (applyTransformationRatiosByMeter != null)
        {
            if (!await applyTransformationRatiosByMeter.Value!.Read(applyTransformationRatiosByMeter, dlmsManager, result.ApplyTransformationRatiosByMeter))
            {
                return null;
            }
        }

        return result;
    }

    public async Task<bool> Write(DlmsManager dlmsManager, TransformationCoefficients model)
    {
        var coefficentAmperageObject = dlmsManager.Objects.GetObject<DlmsData<uint>>(SpodesObject.TransformationCoefficentAmperage);
        var coefficentAmperageExtObject = dlmsManager.Objects.GetObject<DlmsData<byte>>(SpodesObject.TransformationCoefficentAmperageExtended);
        if (coefficentAmperageObject == null)
        {
            return false;
        }
        // Both model coefficients must be non-null here. The casts narrow WholePart to uint, and
        // FractionalPart to byte further down.
        coefficentAmperageObject.Value!.Value = (uint)model.AmperageTransformationCoefficient!.WholePart;
        // Attribute 2 is the value attribute of the data object. The whole part is written before
        // the extension, so a failed extension write leaves the new whole part on the meter.
        var amperageCoefficentResult = await coefficentAmperageObject.WriteValue(dlmsManager, 2);
        if (!amperageCoefficentResult.IsOk)
        {
            return false;
        }
        if (coefficentAmperageExtObject != null)
        {
            coefficentAmperageExtObject.Value!.Value = (byte)model.AmperageTransformationCoefficient.FractionalPart;
            var amperageCoefficentExtResult = await coefficentAmperageExtObject.WriteValue(dlmsManager, 2);
            if (!amperageCoefficentExtResult.IsOk)
            {
                return false;
            }
        }

        var coefficentVoltageObject = dlmsManager.Objects.GetObject<DlmsData<uint>>(SpodesObject.TransformationCoefficentVoltage);
        var coefficentVoltageExtObject = dlmsManager.Objects.GetObject<DlmsData<byte>>(SpodesObject.TransformationCoefficentVoltageExtended);
        if (coefficentVoltageObject == null)
        {
            return false;
        }
        // Voltage is written only after every current write has succeeded.
        coefficentVoltageObject.Value!.Value = (uint)model.VoltageTransformationCoefficient!.WholePart;
        var voltageCoefficentResult = await coefficentVoltageObject.WriteValue(dlmsManager, 2);
        if (!voltageCoefficentResult.IsOk)
        {
            return false;
        }
        if (coefficentVoltageExtObject != null)
        {
            coefficentVoltageExtObject.Value!.Value = (byte)model.VoltageTransformationCoefficient.FractionalPart;
            var voltageCoefficentExtResult = await coefficentVoltageExtObject.WriteValue(dlmsManager, 2);
            if (!voltageCoefficentExtResult.IsOk)
            {
                return false;
            }
        }

        var applyTransformationRatiosByMeter = dlmsManager.Objects.GetObject<DlmsData<bool>>(SpodesObject.ApplyTransformationRatiosByMeter);
        if (applyTransformationRatiosByMeter != null)
        {
            // The flag is written last and only if its object exists. A failure here leaves both
            // coefficients already written.
            if (!await applyTransformationRatiosByMeter.Value!.WriteIfAvailable(applyTransformationRatiosByMeter, dlmsManager, model.ApplyTransformationRatiosByMeter))
            {
                return false;
            }
        }

        // True means every present object accepted its write.
        return true;
    }
}

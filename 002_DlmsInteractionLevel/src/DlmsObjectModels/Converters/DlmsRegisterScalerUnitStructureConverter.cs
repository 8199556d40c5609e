/*
 * Decoding is delegated to DlmsRegisterScalerUnitStructure.Parse.
 */
using Dlms.Client.Apdu;
using Dlms.InteractionLevel.DlmsObjectModels.Objects;
using Dlms.InteractionLevel.DlmsObjectModels.Types;
using Dlms.InteractionLevel.DriverSystem.Services.Models.Power;
using System;

namespace Dlms.InteractionLevel.DlmsObjectModels.Converters;

public class DlmsRegisterScalerUnitStructureConverter : CustomDlmsTypeConverter<Types.DlmsRegisterScalerUnitStructure>
{
    public Types.DlmsRegisterScalerUnitStructure Convert(ApduObject data, DlmsManager manager)
    {
        return Types.DlmsRegisterScalerUnitStructure.Parse(data);
    }

    public ApduObject Convert(Types.DlmsRegisterScalerUnitStructure value, DlmsManager manager)
    {
        // Encoding always returns null, so this converter can only be used for reading.
        return null;
    }
}

/*
 * Decoding is delegated entirely to DlmsCaptureObjectStructure.ParseArray.
 */
using Dlms.Client.Apdu;
using Dlms.InteractionLevel.DlmsObjectModels.Types;
using Dlms.InteractionLevel.DriverSystem.Services.Models.Power;
using System;
using System.Collections.Generic;

namespace Dlms.InteractionLevel.DlmsObjectModels.Converters;

public class DlmsCaptureObjectStructureListConverter : CustomDlmsTypeConverter<List<DlmsCaptureObjectStructure>>
{
    public List<DlmsCaptureObjectStructure> Convert(ApduObject data, DlmsManager manager)
    {
        return DlmsCaptureObjectStructure.ParseArray(data);
    }

    public ApduObject Convert(List<DlmsCaptureObjectStructure> value, DlmsManager manager)
    {
        // Encoding always returns null, so this converter can only be used for reading.
        return null;
    }
}

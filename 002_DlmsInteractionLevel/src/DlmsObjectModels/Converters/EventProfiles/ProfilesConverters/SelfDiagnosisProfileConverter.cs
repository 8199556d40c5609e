/*
 * Parses each row of an event profile buffer with a SelfDiagnosisProfileItem as the per-row
 * parser, through the shared base loop.
 */
using Dlms.InteractionLevel.DlmsObjectModels.Converters.EventProfiles.ProfileItemConverters;
using Dlms.Client.Apdu;
using Dlms.Client.Types;
using Dlms.Client.DlmsObjectModels;

namespace Dlms.InteractionLevel.DlmsObjectModels.Converters.EventProfiles.ProfilesConverters
{
    public class SelfDiagnosisProfileConverter : BaseEventProfileConverter
    {
        public override List<BaseEventProfileItem> Parse(
            List<Types.DlmsCaptureObjectStructure> dlmsCaptureObjects,
            ApduStructure values,
            DlmsManager manager,
            SpodesObject eventProfile)
        {
            // The base loop calls this item's Parse for every row and then UpdateDescription on
            // each result.
            SelfDiagnosisProfileItem parser = new SelfDiagnosisProfileItem(eventProfile);
            return base.Parse(parser, dlmsCaptureObjects, values, manager, eventProfile);
        }
    }
}

/*
 * Parses each row of an event profile buffer through the shared base loop, with a
 * DataCorrectionProfileItem as the per-row parser.
 */
using Dlms.InteractionLevel.DlmsObjectModels.Converters.EventProfiles.ProfileItemConverters;
using Dlms.Client.Apdu;
using Dlms.Client.Types;
using Dlms.Client.DlmsObjectModels;

namespace Dlms.InteractionLevel.DlmsObjectModels.Converters.EventProfiles.ProfilesConverters
{
    public class DataCorrectionEventProfileConverter : BaseEventProfileConverter
    {
        public override List<BaseEventProfileItem> Parse(
            List<Types.DlmsCaptureObjectStructure> dlmsCaptureObjects,
            ApduStructure values,
            DlmsManager manager,
            SpodesObject eventProfile)
        {
            // A null capture list makes the result null, and rows the item rejects are dropped.
            DataCorrectionProfileItem parser = new DataCorrectionProfileItem(eventProfile);
            return base.Parse(parser, dlmsCaptureObjects, values, manager, eventProfile);
        }
    }
}

/*
 * Parses each row of an event profile buffer by handing a StemExternalInfluencesItem to the shared
 * base loop, which parses every row and sets each item's description.
 */
using Dlms.InteractionLevel.DlmsObjectModels.Converters.EventProfiles.ProfileItemConverters;
using Dlms.Client.Apdu;
using Dlms.Client.Types;
using Dlms.InteractionLevel.DlmsObjectModels.Objects;
using Dlms.InteractionLevel.DlmsObjectModels.Other;
using Dlms.InteractionLevel.DlmsObjectModels.Types;
using Dlms.Client.DlmsObjectModels;

namespace Dlms.InteractionLevel.DlmsObjectModels.Converters.EventProfiles.ProfilesConverters
{
    public class StemExternalInfluencesConverter : BaseEventProfileConverter
    {
        public override List<BaseEventProfileItem> Parse(
            List<Types.DlmsCaptureObjectStructure> dlmsCaptureObjects,
            ApduStructure values,
            DlmsManager manager,
            SpodesObject eventProfile)
        {
            // A null capture list makes the result null, and rows that fail to parse are left out
            // of the list.
            StemExternalInfluencesItem parser = new StemExternalInfluencesItem(eventProfile);
            return base.Parse(parser, dlmsCaptureObjects, values, manager, eventProfile);
        }
    }
}

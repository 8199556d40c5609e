/*
 * Parses each row of an event profile buffer by passing a CommunicationEventProfileItem as the row
 * parser to the shared base loop, which returns the parsed and described items.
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
    public class CommunicationEventProfileConverter : BaseEventProfileConverter
    {
        public override List<BaseEventProfileItem> Parse(
            List<DlmsCaptureObjectStructure> dlmsCaptureObjects,
            ApduStructure values,
            DlmsManager manager,
            SpodesObject eventProfile)
        {
            // The base loop calls this item's Parse once per row and builds the result list from
            // those calls.
            CommunicationEventProfileItem parser = new CommunicationEventProfileItem(eventProfile);
            return base.Parse(parser, dlmsCaptureObjects, values, manager, eventProfile);
        }
    }
}

/*
 * Parses every row of an event profile buffer into access control items by passing a template item
 * to the shared base routine, which also gives each item its description.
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
    public class AccessControlProfileConverter : BaseEventProfileConverter
    {
        public override List<BaseEventProfileItem> Parse(
            List<DlmsCaptureObjectStructure> dlmsCaptureObjects,
            ApduStructure values,
            DlmsManager manager,
            SpodesObject eventProfile)
        {
            // This is only a template: its Parse builds a new item for each row, so this instance
            // is never itself part of the result.
            AccessControlProfileItem parser = new AccessControlProfileItem(eventProfile);
            return base.Parse(parser, dlmsCaptureObjects, values, manager, eventProfile);
        }
    }
}

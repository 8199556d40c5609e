/*
 * Provides the row loop shared by the profile converters. Each concrete converter creates one item
 * of its kind and passes it here. The loop calls that item's Parse for each row, then calls
 * UpdateDescription on each result before collecting it.
 */
using Dlms.InteractionLevel.DlmsObjectModels.Converters.EventProfiles.ProfileItemConverters;
using Dlms.Client.Apdu;
using Dlms.InteractionLevel.DlmsObjectModels.Objects;
using Dlms.InteractionLevel.DlmsObjectModels.Types;
using Dlms.Client.DlmsObjectModels;

namespace Dlms.InteractionLevel.DlmsObjectModels.Converters.EventProfiles.ProfilesConverters
{
    public abstract class BaseEventProfileConverter
    {
        public abstract List<BaseEventProfileItem> Parse(
            List<DlmsCaptureObjectStructure> dlmsCaptureObjects,
            ApduStructure values,
            DlmsManager manager,
            SpodesObject eventProfile);

        protected List<BaseEventProfileItem> Parse(
            BaseEventProfileItem itemForParse,
            List<DlmsCaptureObjectStructure> dlmsCaptureObjects,
            ApduStructure values,
            DlmsManager manager,
            SpodesObject eventProfile)
        {
            // A missing capture list gives null rather than an empty list.
            if (dlmsCaptureObjects == null)
            {
                return null;
            }
            List<BaseEventProfileItem> returnProfiles = new List<BaseEventProfileItem>();

            foreach (var startVal in values.Objects)
            {
                BaseEventProfileItem resProf = itemForParse.Parse(dlmsCaptureObjects, startVal, manager, eventProfile);

                // Rows the item cannot parse come back as null and are left out, so the list may
                // be shorter than the number of rows; no rows give an empty list.
                if (resProf is not null)
                {
                    resProf.UpdateDescription(manager);
                    returnProfiles.Add(resProf);
                }
            }
            return returnProfiles;
        }
    }
}

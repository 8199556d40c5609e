/*
 * Groups a list of event profile items with a list of passport information items, so both can be
 * returned together from one call.
 */
using Dlms.InteractionLevel.DlmsObjectModels.Converters.EventProfiles.ProfileItemConverters;
using PrinoFen.ViewModels.PassportInformation;
using System.Collections.Generic;

namespace PrinoFen.Managers.Services.EventProfiles
{
    public class UpdateProfilesResponse
    {
        public List<BaseEventProfileItem> Values { get; set; }

        public List<InformationListItem> LastPassportInformation { get; set; }
    }
}

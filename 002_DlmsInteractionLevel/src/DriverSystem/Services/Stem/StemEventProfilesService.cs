/*
 * Reads each requested event profile from the meter, parses its entries and returns them from all
 * profiles in one list sorted by time. Profiles the manager does not know, failed reads and null
 * parse results are skipped without error, so an empty list can come back.
 */
using Dlms.Client;
using Dlms.Client.DlmsObjectModels;
using Dlms.InteractionLevel.DlmsObjectModels.Converters.EventProfiles.ProfileItemConverters;
using Dlms.InteractionLevel.DlmsObjectModels.Objects;

namespace Dlms.InteractionLevel.DriverSystem.Services.Stem
{
    public class StemEventProfilesService : IEventProfilesService
    {
        public async Task<List<BaseEventProfileItem>> UpdateProfiles(DlmsManager dlmsManager, SpodesObject[] profiles)
        {
            List<BaseEventProfileItem> results = new List<BaseEventProfileItem>();
            foreach (SpodesObject profileSpodes in profiles)
            {
                EventProfile? profile = dlmsManager.Objects.GetObject<EventProfile>(profileSpodes);
                if (profile != null)
                {
                    var result = await profile.UpdateProfileValue(dlmsManager, null, true);
                    if (result.IsOk)
                    {
                        var x = profile.ParseValue(dlmsManager);
                        if (x!=null)
                        {
                            results.AddRange(x);
                        }
                    }
                }
            }
            // Entries with no timestamp have a null key, which the default comparer sorts first.
            // OrderBy is stable, so equal times keep their read order.
            results = results.OrderBy(result => result?.Timestamp?.ToSystemDateTime()).ToList();
            return results;
        }
    }
}

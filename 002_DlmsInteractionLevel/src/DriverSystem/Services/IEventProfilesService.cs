/*
 * UpdateProfiles takes an array of SpodesObject profiles and returns a single List of
 * BaseEventProfileItem.
 */
using Dlms.Client.DlmsObjectModels;
using Dlms.InteractionLevel.DlmsObjectModels.Converters.EventProfiles.ProfileItemConverters;

namespace Dlms.InteractionLevel.DriverSystem.Services;

public interface IEventProfilesService
{
    Task<List<BaseEventProfileItem>> UpdateProfiles(DlmsManager dlmsManager, SpodesObject[] profiles);
}

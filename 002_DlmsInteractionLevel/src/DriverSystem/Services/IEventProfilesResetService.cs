/*
 * Resets the given array of SpodesObject profiles through a DlmsManager, returning one bool.
 */
using Dlms.Client.DlmsObjectModels;

namespace Dlms.InteractionLevel.DriverSystem.Services;

public interface IEventProfilesResetService
{
    Task<bool> Reset(DlmsManager dlmsManager, SpodesObject[] profiles);
}

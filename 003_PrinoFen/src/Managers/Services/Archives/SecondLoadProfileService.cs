/*
 * Reads the second virtual load archive profile, taking settings from the driver's
 * SecondLoadProfileArchive entry, or null when any link is missing.
 */
using Dlms.Client.DlmsObjectModels;
using Dlms.DriverSystem;

namespace PrinoFen.Managers.Services.Archives;

public class SecondLoadProfileService : ArchivesService
{
    public SecondLoadProfileService()
        : base(SpodesObject.VirtualSecondLoadArchiveProfileWithScaler)
    {
    }
    
    protected override ArchiveSettings? GetUiSettings(MeterManager instance)
    {
        return instance?.Manager?.CurrentDriver?.UIModels?.ArchivesSettings?.SecondLoadProfileArchive;
    }
}

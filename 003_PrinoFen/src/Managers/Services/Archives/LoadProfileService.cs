/*
 * Reads the virtual load archive profile, with settings from the driver's LoadProfileArchive
 * entry, or null if any step of the chain is missing.
 */
using Dlms.Client.DlmsObjectModels;
using Dlms.DriverSystem;

namespace PrinoFen.Managers.Services.Archives;

public class LoadProfileService : ArchivesService
{
    public LoadProfileService()
        : base(SpodesObject.VirtualLoadArchiveProfileWithScaler)
    {
    }
    
    protected override ArchiveSettings? GetUiSettings(MeterManager instance)
    {
        return instance?.Manager?.CurrentDriver?.UIModels?.ArchivesSettings?.LoadProfileArchive;
    }
}

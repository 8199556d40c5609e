/*
 * Reads the virtual hour archive profile, with settings from the driver's HourProfileArchive
 * entry, or null if any step of the chain is missing.
 */
using Dlms.Client.DlmsObjectModels;
using Dlms.DriverSystem;

namespace PrinoFen.Managers.Services.Archives;

public class HourProfileService : ArchivesService
{
    public HourProfileService()
        : base(SpodesObject.VirtualHourArchiveProfileWithScaler)
    {
    }
    
    protected override ArchiveSettings? GetUiSettings(MeterManager instance)
    {
        return instance?.Manager?.CurrentDriver?.UIModels?.ArchivesSettings?.HourProfileArchive;
    }
}

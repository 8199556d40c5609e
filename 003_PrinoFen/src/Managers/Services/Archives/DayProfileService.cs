/*
 * Reads the virtual day archive profile, taking its display settings from the current driver's
 * DayProfileArchive entry, or null when any link is missing.
 */
using Dlms.Client.DlmsObjectModels;
using Dlms.DriverSystem;
using PrinoFen.Helpers;

namespace PrinoFen.Managers.Services.Archives;

public class DayProfileService : ArchivesService
{
    public DayProfileService()
        : base(SpodesObject.VirtualDayArchiveProfileWithScaler)
    {
    }
    
    protected override ArchiveSettings? GetUiSettings(MeterManager instance)
    {
        return instance?.Manager?.CurrentDriver?.UIModels?.ArchivesSettings?.DayProfileArchive;
    }
}

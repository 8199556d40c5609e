/*
 * Reads the virtual month archive profile, with settings from the driver's MonthProfileArchive
 * entry, or null if any step of the chain is missing.
 */
using Dlms.Client.DlmsObjectModels;
using Dlms.DriverSystem;

namespace PrinoFen.Managers.Services.Archives;

public class MonthProfileService : ArchivesService
{
    public MonthProfileService()
        : base(SpodesObject.VirtualMonthArchiveProfileWithScaler)
    {
    }
    
    protected override ArchiveSettings? GetUiSettings(MeterManager instance)
    {
        return instance?.Manager?.CurrentDriver?.UIModels?.ArchivesSettings?.MonthProfileArchive;
    }
}

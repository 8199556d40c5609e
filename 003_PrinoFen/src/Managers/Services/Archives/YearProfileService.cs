using Dlms.Client.DlmsObjectModels;
using Dlms.DriverSystem;

namespace PrinoFen.Managers.Services.Archives;

/// <summary>
/// Reads the virtual year archive profile, with settings from the driver's YearProfileArchive
/// entry, or null if any step of the chain is missing.
/// </summary>
public class YearProfileService : ArchivesService
{
    public YearProfileService()
        : base(SpodesObject.VirtualYearArchiveProfileWithScaler)
    {
    }
    
    protected override ArchiveSettings? GetUiSettings(MeterManager instance)
    {
        return instance?.Manager?.CurrentDriver?.UIModels?.ArchivesSettings?.YearProfileArchive;
    }
}

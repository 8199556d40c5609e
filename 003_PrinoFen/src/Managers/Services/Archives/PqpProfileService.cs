/*
 * Reads the virtual Pqp profile, with settings from the driver's PqpProfileArchive entry, or null
 * if any step of the chain is missing.
 */
using Dlms.Client.DlmsObjectModels;
using Dlms.DriverSystem;

namespace PrinoFen.Managers.Services.Archives;

public class PqpProfileService : ArchivesService
{
    public PqpProfileService()
        : base(SpodesObject.VirtualPqpProfileWithScaler)
    {
    }

    protected override ArchiveSettings? GetUiSettings(MeterManager instance)
    {
        return instance?.Manager?.CurrentDriver?.UIModels?.ArchivesSettings?.PqpProfileArchive;
    }
}

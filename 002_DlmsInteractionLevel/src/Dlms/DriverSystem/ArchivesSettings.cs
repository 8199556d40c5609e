/*
 * Collects optional settings for each kind of profile archive a driver may describe, plus the
 * archive objects listed as resettable; a null entry leaves that archive without settings.
 */
using Dlms.Client.DlmsObjectModels;

namespace Dlms.DriverSystem;

public class ArchivesSettings
{
    public ArchiveSettings? LoadProfileArchive { get; set; }
    public ArchiveSettings? SecondLoadProfileArchive { get; set; }
    public ArchiveSettings? DayProfileArchive { get; set; }
    public ArchiveSettings? MonthProfileArchive { get; set; }
    public ArchiveSettings? HourProfileArchive { get; set; }
    public ArchiveSettings? YearProfileArchive { get; set; }
    public ArchiveSettings? PqpProfileArchive { get; set; }
    public ArchiveSettings? StemFrequencyProfile { get; set; }

    public SpodesObject[]? ResettableArchives { get; set; }
}

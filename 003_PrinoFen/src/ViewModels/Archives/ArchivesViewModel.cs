using PrinoFen.Managers.Services.Archives;

namespace PrinoFen.ViewModels.Archives;

/// <summary>
/// Archive page: one panel per archive service (the two load profiles, hour, day, month and year
/// archives, then the quality and frequency profiles).
/// </summary>
public class ArchivesViewModel : PageModelBase
{
    public ArchiveViewModel Archive1 { get; } = new(new LoadProfileService());
    public ArchiveViewModel Archive2 { get; } = new(new SecondLoadProfileService());
    public ArchiveViewModel Archive3 { get; } = new(new HourProfileService());
    public ArchiveViewModel Archive4 { get; } = new(new DayProfileService());
    public ArchiveViewModel Archive5 { get; } = new(new MonthProfileService());
    public ArchiveViewModel Archive6 { get; } = new(new YearProfileService());
    public ArchiveViewModel Archive7 { get; } = new(new PqpProfileService());
    public ArchiveViewModel Archive8 { get; } = new(new StemFrequencyProfileService());
}

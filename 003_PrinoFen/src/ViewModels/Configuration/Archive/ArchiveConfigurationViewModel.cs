/*
 * Gathers the archive settings editors: the list of resettable archives, two recording-period
 * editors bound to the first and second load profile period objects, and the billing period
 * editor.
 */
using CommunityToolkit.Mvvm.ComponentModel;

namespace PrinoFen.ViewModels.Configuration.Archive
{
    public class ArchiveConfigurationViewModel : PageModelBase
    {
        public ResetArchiveListViewModel ResetArchiveViewModel { get; } = new();

        public ArchiveRecordingPeriodViewModel LoadArchiveArchivePeriod { get; } = new(Dlms.Client.DlmsObjectModels.SpodesObject.LoadProfilePeriod);

        public ArchiveRecordingPeriodViewModel SecondLoadArchiveArchivePeriod { get; } = new(Dlms.Client.DlmsObjectModels.SpodesObject.SecondLoadProfilePeriod);

        public ArchiveBillingPeriodViewModel ArchiveBillingPeriod { get; } = new();
    }
}

/*
 * Holds the enabled flag and period of an archive billing period step; ArchiveBillingPeriodUnit
 * saves it through GetModel and restores it in Load.
 */
using Dlms.Client.Types.Date;

namespace PrinoFen.ViewModels.GroupOperations
{
    public class ArchiveBillingPeriodConfigurationModel
    {
        public ArchiveBillingPeriodConfigurationModel(bool isEnabled, DlmsDateTime period)
        {
            IsEnabled = isEnabled;
            Period = period;
        }

        public bool IsEnabled { get; set; }

        public DlmsDateTime Period { get; set; }
    }
}

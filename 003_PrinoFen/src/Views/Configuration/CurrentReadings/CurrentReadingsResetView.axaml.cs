/*
 * Avalonia user control whose constructor just builds its layout from the paired markup file.
 */
namespace PrinoFen.Views.Configuration.CurrentReadings
{
    using Avalonia.Controls;

    public partial class CurrentReadingsResetView : UserControl
    {
        public CurrentReadingsResetView()
        {
            this.InitializeComponent();
        }
    }
}

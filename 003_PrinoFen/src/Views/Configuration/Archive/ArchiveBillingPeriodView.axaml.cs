/*
 * Avalonia user control whose layout is built from its paired XAML markup.
 */
using Avalonia.Controls;
using Avalonia.Markup.Xaml;

namespace PrinoFen.Views.Configuration.Archive;

public partial class ArchiveBillingPeriodView : UserControl
{
    public ArchiveBillingPeriodView()
    {
        this.InitializeComponent();
    }
}

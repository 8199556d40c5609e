using Avalonia.Controls;
using Avalonia.Input;
using Avalonia.Interactivity;
using Avalonia.Markup.Xaml;

namespace PrinoFen.Views.Configuration.AveragePower;

public partial class AveragePowerView : UserControl
{
    public AveragePowerView()
    {
        // Loads the markup; the Read and Write buttons stay disabled while IsMeterActionAvailable
        // is false.
        InitializeComponent();
    }
}

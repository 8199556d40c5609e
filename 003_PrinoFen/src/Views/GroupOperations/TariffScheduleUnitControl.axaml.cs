using Avalonia;
using Avalonia.Controls;
using Avalonia.Markup.Xaml;
using PrinoFen.Assets;

namespace PrinoFen.Views.GroupOperations;

public class TariffScheduleUnitControl : UserControl
{
    public TariffScheduleUnitControl()
    {
        this.InitializeComponent();
    }
    
    /// <summary>
    /// Passing false skips loading the markup, leaving the control empty.
    /// </summary>
    public void InitializeComponent(bool loadXaml = true)
    {
        if (loadXaml)
        {
            AvaloniaXamlLoader.Load(this);
        }
    }
}

/*
 * Avalonia user control that only loads its matching AXAML layout and holds no state or logic.
 */
using Avalonia.Controls;
using PrinoFen.Assets;
using PrinoFen.ViewModels;
using PrinoFen.ViewModels.Configuration;
using PrinoFen.ViewModels.Configuration.UserData;

namespace PrinoFen.Views.Configuration.UserData;

public partial class MeteringPointDataView : UserControl
{
    public MeteringPointDataView()
    {
        // Builds the child controls from the markup, so they exist only after this call.
        InitializeComponent();
    }
}

/*
 * Avalonia user control whose code only loads its paired XAML layout.
 */
using Avalonia;
using Avalonia.Controls;
using Avalonia.Markup.Xaml;


namespace PrinoFen.Views.LoadControl;


public partial class LimitersObjectView : UserControl
{
    public LimitersObjectView()
    {
        InitializeComponent();
    }
}

/*
 * Avalonia user control whose constructor only loads its XAML-defined layout.
 */
using Avalonia.Controls;

namespace PrinoFen.Views.Configuration.Password;

public partial class AesKeyChangeView : UserControl
{
    public AesKeyChangeView()
    {
        InitializeComponent();
    }
}

/*
 * Avalonia user control whose constructor only loads its XAML-defined layout through
 * InitializeComponent.
 */
using Avalonia.Controls;
using Avalonia.Markup.Xaml;

namespace PrinoFen.Views.Shared
{
    public partial class KeyInputView : UserControl
    {
        public KeyInputView()
        {
            InitializeComponent();
        }
    }
}

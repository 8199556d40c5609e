/*
 * Avalonia user control that builds its content by loading its paired XAML markup when
 * constructed.
 */
using Avalonia.Controls;
using Avalonia.Markup.Xaml.MarkupExtensions;
using Avalonia.Markup.Xaml;
using Avalonia.Collections;
using PrinoFen.Assets;
using Avalonia;

namespace PrinoFen.Views.Configuration.Interfaces
{
    public partial class RsSettingsView : UserControl
    {
        public RsSettingsView()
        {
            // Controls declared in the XAML exist only after this call returns.
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            AvaloniaXamlLoader.Load(this); // Ensures XAML is loaded
        }
    }
}

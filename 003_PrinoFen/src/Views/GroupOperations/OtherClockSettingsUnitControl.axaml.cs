using Avalonia;
using Avalonia.Controls;
using Avalonia.Markup.Xaml;
using PrinoFen.Assets;

namespace PrinoFen.Views.GroupOperations
{
    public partial class OtherClockSettingsUnitControl : UserControl
    {
        /// <summary>
        /// Compiled bindings expect an OtherClockSettingsUnit as DataContext, which this
        /// control never sets itself.
        /// </summary>
        public OtherClockSettingsUnitControl()
        {
            InitializeComponent();
        }
    }
}

using Avalonia;
using Avalonia.Controls;
using Avalonia.Data;
using Avalonia.Markup.Xaml;
using PrinoFen.Assets;
using PrinoFen.ViewModels.GroupOperations;

namespace PrinoFen.Views.GroupOperations
{
    public partial class OptoportSettingsUnitControl : UserControl
    {
        /// <summary>
        /// Compiled bindings expect an OptoportSettingsUnit as DataContext, which this
        /// control never sets itself.
        /// </summary>
        public OptoportSettingsUnitControl()
        {
            InitializeComponent();
        }
    }
}

using Avalonia.Controls;

namespace PrinoFen.Views.Configuration.UserData
{
    public partial class TransformationСoefficientsConfigurationView : UserControl
    {
        public TransformationСoefficientsConfigurationView()
        {
            // Loads the XAML layout, whose bindings expect the matching view-model DataContext.
            InitializeComponent();
        }
    }
}

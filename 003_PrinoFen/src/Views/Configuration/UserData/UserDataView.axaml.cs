using Avalonia.Controls;

namespace PrinoFen.Views.Configuration.UserData
{
    public partial class UserDataView : UserControl
    {
        public UserDataView()
        {
            // Loads the XAML, whose runtime bindings expect
            // TransformationCoefficientsConfiguration and MeteringPointData on the DataContext.
            InitializeComponent();
        }
    }
}

/*
 * Avalonia user control code-behind; its constructor loads the control's XAML-defined layout.
 */
using Avalonia.Controls;

namespace PrinoFen.Views.Configuration.UserData
{
    public partial class TransformationCoefficientsConfigurationView : UserControl
    {
        public TransformationCoefficientsConfigurationView()
        {
            // Builds the controls declared in the paired XAML markup.
            InitializeComponent();
        }
    }
}

/*
 * Avalonia user control whose constructor just loads its markup layout through
 * InitializeComponent.
 */
using Avalonia;
using Avalonia.Controls;
using Avalonia.Markup.Xaml;

namespace PrinoFen.Views.Shared
{
    public partial class ObservableMeterValueBoolView : UserControl
    {
        public ObservableMeterValueBoolView()
        {
            InitializeComponent();
        }
    }
}

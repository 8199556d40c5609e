/*
 * Code-behind for an Avalonia user control whose constructor just loads its XAML layout.
 */
using Avalonia.Controls;
using PrinoFen.ViewModels;

namespace PrinoFen.Views.Energy
{
    public partial class EnergyView : UserControl
    {
        public EnergyView()
        {
            InitializeComponent();
        }
    }
}

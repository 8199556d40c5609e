/*
 * Avalonia user control that only loads its XAML layout when constructed.
 */
using Avalonia;
using Avalonia.Controls;
using Avalonia.Markup.Xaml;
using PrinoFen.ViewModels.Quality;

namespace PrinoFen.Views.Quality
{
    public partial class CurrentQualityView : UserControl
    {
        public CurrentQualityView()
        {
            // Builds the child controls declared in the XAML.
            InitializeComponent();
        }
    }
}

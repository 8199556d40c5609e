/*
 * Avalonia code-behind for a user control that only loads the layout declared in its paired XAML
 * markup.
 */
using Avalonia.Controls;
using Avalonia.Interactivity;
using Avalonia.Threading;
using Microsoft.Extensions.DependencyInjection;
using Avalonia.Layout;
using Avalonia.Media;
using PrinoFen.Assets;
using Avalonia.Collections;
using PrinoFen.ViewModels.EventProfiles;
using Avalonia.Data;
using PrinoFen.ViewModels;

namespace PrinoFen.Views.EventProfiles
{
    public partial class StatisticsView : UserControl
    {
        public StatisticsView()
        {
            // Builds the markup-defined content, so it must run before anything touches this
            // view's child controls.
            InitializeComponent();
        }
    }
}

/*
 * Avalonia user control whose constructor loads its markup-defined layout through
 * InitializeComponent.
 */
using Avalonia.Controls;

namespace PrinoFen.Views.AppPreferences;

public partial class AppPreferencesView : UserControl
{
    public AppPreferencesView()
    {
        InitializeComponent();
    }
}

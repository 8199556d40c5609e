/*
 * Avalonia user control whose initialization hands off to its view model to load application data.
 */
using Avalonia.Controls;
using PrinoFen.ViewModels.Service;
using System;

namespace PrinoFen.Views.Service;

public partial class InitAppView : UserControl
{
    public InitAppView()
    {
        InitializeComponent();
    }

    private void UserControl_Initialized(object sender, EventArgs e)
    {
        // Null or other data contexts skip loading silently.
        if (DataContext is InitAppViewModel viewModel)
        {
            viewModel.LoadAppData();
        }
    }
}

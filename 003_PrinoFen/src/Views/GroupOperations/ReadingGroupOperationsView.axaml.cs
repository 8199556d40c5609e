/*
 * Avalonia view code-behind that passes its NetworkParameters control to a
 * ReadingGroupOperationsViewModel whenever one becomes the data context.
 */
using System;
using Avalonia.Controls;
using Avalonia.Interactivity;
using PrinoFen.ViewModels.GroupOperations;
using Avalonia.Data;

namespace PrinoFen.Views.GroupOperations;

public partial class ReadingGroupOperationsView : UserControl
{
    public ReadingGroupOperationsView()
    {
        this.InitializeComponent();
    }

    private void DataContextChangedEvent(object? sender, EventArgs e)
    {
        // A null or differently typed data context assigns nothing.
        if (this.DataContext is  ReadingGroupOperationsViewModel model)
         model.NetworkParametersView = this.NetworkParameters;
    }
}

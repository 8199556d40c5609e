/*
 * Defines a navigation menu entry with a title, an optional icon, a target view-model type and
 * child entries, plus an observable expanded flag for tree display; two empty classes sit
 * alongside it.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Dlms.InteractionLevel;
using Avalonia.Media.Imaging;
using CommunityToolkit.Mvvm.ComponentModel;
using PrinoFen.ViewModels.Helpers;
using Microsoft.Extensions.DependencyInjection;

namespace PrinoFen.ViewModels.MainView;

public class ConnectCommand
{
}

public class DisconnectCommand
{
}

public partial class MainMenuItem : ViewModelBase
{
    public string Title { get; set; }
    public Type ViewModel { get; set; }
    [ObservableProperty] private bool _isExpandedItem;
    public Bitmap Icon { get; }
    public ObservableCollection<MainMenuItem> Childs { get; }

    public MainMenuItem(string title, string? iconPath, IList<MainMenuItem>? childs, Type viewModel)
    {
        Title = title;
        ViewModel = viewModel;
        // Copies the given children into a new collection, so later edits to the caller's list are
        // not seen here; null gives an empty collection.
        Childs = childs is not null ? [.. childs] : [];
        if (iconPath != null)
            Icon = ImageHelper.LoadMainMenuIcon(iconPath);
    }

}

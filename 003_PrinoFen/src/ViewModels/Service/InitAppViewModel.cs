using System;
using System.IO;
using System.Threading.Tasks;
using CommunityToolkit.Mvvm.ComponentModel;
using Dlms.DriverSystem;
using PrinoFen.Assets;

namespace PrinoFen.ViewModels.Service;

/// <summary>
/// Start-up splash: loads the meter drivers, then hides itself.
/// </summary>
public partial class InitAppViewModel : ViewModelBase
{
    [ObservableProperty]
    private bool _isLoading = true;

    [ObservableProperty]
    private string _loadingText = string.Empty;

    /// <summary>
    /// Drivers come from the Drivers folder beside the program; without that folder the app runs
    /// with the base driver only.
    /// </summary>
    public async void LoadAppData()
    {
        LoadingText = StringResources.DriverLoading;
        var folder = Path.Combine(AppContext.BaseDirectory, "Drivers");
        if (Directory.Exists(folder))
        {
            await Task.Run(() => DriverManager.Init(folder));
        }
        IsLoading = false;
    }
}

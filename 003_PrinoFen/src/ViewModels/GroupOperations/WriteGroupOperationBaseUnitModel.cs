/*
 * Common contract for the units of a group write. Each unit has an enabled flag, a Status text and
 * a Key that names its saved entry, and it can validate, write, and save or load its own settings.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using Dlms.DriverSystem;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace PrinoFen.ViewModels.GroupOperations;

public abstract partial class WriteGroupOperationBaseUnitModel : ViewModelBase
{
    [ObservableProperty]
    protected bool _isEnabled;

    public abstract string Key { get; }

    public abstract bool Validate();

    public abstract Task<bool> Write();

    public abstract void SetDriver(RenrilioDriver driver);

    public void ClearStatus()
    {
        Status = string.Empty;
    }

    [ObservableProperty]
    protected string _status = string.Empty;

    public abstract KeyValuePair<string, object?> GetModel();
    public abstract void Load(object? unitModel);
}

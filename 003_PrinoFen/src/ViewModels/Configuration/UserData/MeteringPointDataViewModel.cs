/*
 * Holds one editable text value for a metering point and moves it between the view and the meter
 * through the service. Read fetches the current text and passes it to Init, and Write sends the
 * text back. Both use the shared meter manager and do nothing, or return false, when no manager
 * instance exists.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using PrinoFen.Managers;
using PrinoFen.Managers.Services.Configuration.UserData;

namespace PrinoFen.ViewModels.Configuration.UserData;

public partial class MeteringPointDataViewModel : BaseWriteGroupOperationSettingsViewModel
{
    private readonly MeteringPointDataService _service = new();
    
    [ObservableProperty] 
    private string _data = string.Empty;
    
    [ObservableProperty]
    private bool _isControlsVisible = true;
    public string GetModel()
    {
        return Data;
    }

    public async Task<bool> Write()
    {
        var manager = MeterManager.Instance;
        if (manager is null)
            return false;
        return await _service.Write(GetModel(), manager);
    }

    /// <summary>
    /// Skips the assignment when the same driver instance is passed again.
    /// </summary>
    public override void SetDriver(Dlms.DriverSystem.RenrilioDriver driver)
    {
        if(driver == _driver)
            return;
        Driver = driver;
    }

    public async void Read()
    {
        var manager = MeterManager.Instance;
        if (manager is null)
            return;
        var result = await _service.Update(manager);
        if (result is null)
            return;
        Init(result);
    }

    public void Init(string model)
    {
        Data = model;
    }
}

using Dlms.InteractionLevel.DriverSystem.Services.Models.Rs;
using PrinoFen.ViewModels.Shared;

namespace PrinoFen.ViewModels.Configuration.Interfaces;

/// <summary>
/// Settings of one RS-485 port.
/// </summary>
public class RsViewModel(string title)
{
    /// <summary>
    /// Caption of the port, fixed when the view model is created.
    /// </summary>
    public string Title { get; } = title;

    public ObservableMeterValueBaudRate BaudRate { get; } = new();
    public ObservableMeterValueUshort InterCharacterTimeout { get; } = new();
    public ObservableMeterValueUshort InactivityTimeout { get; } = new();
    public ObservableMeterValueUshort DeviceAddress { get; } = new();
    /// <summary>
    /// The port's separate timeout object.
    /// </summary>
    public ObservableMeterValueUshort Delay { get; } = new();

    /// <summary>
    /// Loads every field from the model. Delay takes the model's Timeout, the only field whose name
    /// differs.
    /// </summary>
    public void Init(RsSettings model)
    {
        BaudRate.Init(model.CommunicationSpeed);
        InterCharacterTimeout.Init(model.InterCharachterTimeout);
        InactivityTimeout.Init(model.InactivityTimeout);
        DeviceAddress.Init(model.DeviceAddress);
        Delay.Init(model.Timeout);
    }

    /// <summary>
    /// Builds a new settings model from the current values, the inverse of Init, with Delay written
    /// back as Timeout.
    /// </summary>
    public RsSettings GetModel() => new()
    {
        CommunicationSpeed = BaudRate.GetModel(),
        InterCharachterTimeout = InterCharacterTimeout.GetModel(),
        InactivityTimeout = InactivityTimeout.GetModel(),
        DeviceAddress = DeviceAddress.GetModel(),
        Timeout = Delay.GetModel()
    };
}

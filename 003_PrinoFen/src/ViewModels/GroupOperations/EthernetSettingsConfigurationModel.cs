/*
 * Saved entry of the Ethernet unit: its enabled flag plus Ethernet settings; null settings disable
 * it on load.
 */
using Dlms.InteractionLevel.DriverSystem.Services.Models;

namespace PrinoFen.ViewModels.GroupOperations;

public class EthernetSettingsConfigurationModel(bool isEnabled, EthernetModel? model)
{
    public bool IsEnabled { get; set; } = isEnabled;
    public EthernetModel? Model { get; set; } = model;
}

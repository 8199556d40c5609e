/*
 * Pairs an enabled flag with optional protocol manager settings; System.Text.Json rebuilds it
 * through the constructor.
 */
using Dlms.InteractionLevel.DriverSystem.Services.Models.ProtocolManager;

namespace PrinoFen.ViewModels.GroupOperations;

public class ProtocolManagerSettingsConfigurationModel(bool isEnabled, ProtocolManagerModel? model)
{
    public bool IsEnabled { get; set; } = isEnabled;
    public ProtocolManagerModel? Model { get; set; } = model;
}

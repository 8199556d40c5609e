/*
 * Bundles a driver's UI-facing settings: passport objects, relay modes, network and event profile
 * models, and archive settings. It also holds per-object display accuracy, impulse modes,
 * indication modes and the firmware name.
 */
using Dlms.Client.DlmsObjectModels;
using Dlms.InteractionLevel.DlmsObjectModels.Enums;
using Dlms.InteractionLevel.DriverSystem.Services.Models.Indication;

namespace Dlms.DriverSystem.Dto;

public class UIModelsDto
{
    public SpodesObject[]? PassportInformationObjects { get; set; }
    public RelaySettingsDto? RelaySettings { get; set; }
    public NetworkParametersObjects NetworkParametersObjects { get; set; }
    public Dictionary<SpodesObject, int> ObjectsDisplayAccuracy { get; set; }
    public EventProfilesModels EventProfilesModels { get; set; }
    public ArchivesSettings ArchivesSettings { get; set; }
    public Dictionary<byte, string> ImpulseModes { get; set; }
    public IndicationMode[]? AvailableIndicationModes { get; set; }
    public byte? MaxIndicationModeCount { get; set; }
    public string? FirmwareName { get; set; }
    public UIModelsDto() { }

    /// <summary>
    /// Sets only passport objects and relay settings; every other property keeps its default value.
    /// </summary>
    public UIModelsDto(SpodesObject[] passportInformationObjects, RelaySettingsDto relaySettings)
    {
        PassportInformationObjects = passportInformationObjects;
        RelaySettings = relaySettings;
    }

}

/*
 * Pairs a gateway type with a display title for a combo box. The one-argument constructor fills
 * the title from string resources through GetTitle, and a gateway type with no matching case gets
 * an empty title.
 */
using Dlms.InteractionLevel.DriverSystem.Services.Models.Gateway;
using PrinoFen.Assets;

namespace PrinoFen.ViewModels.Configuration.Gateway;

public record GatewayTypeComboboxItem(GatewayType GatewayType, string Title)
{
    public GatewayTypeComboboxItem(GatewayType gatewayType) : this(gatewayType, GetTitle(gatewayType))
    {

    }

    /// <summary>
    /// Each listed gateway type maps to its own resource string, so a new enum member needs its own
    /// case here.
    /// </summary>
    public static string GetTitle(GatewayType gatewayType) => gatewayType switch
    {
        GatewayType.EthernetRsOne => StringResources.GatewayTypeEthernetRsOne,
        GatewayType.EthernetRsTwo => StringResources.GatewayTypeEthernetRsTwo,
        GatewayType.GsmRsOne => StringResources.GatewayTypeGsmRsOne,
        GatewayType.GsmRsTwo => StringResources.GatewayTypeGsmRsTwo,
        GatewayType.EthernetGsm => StringResources.GatewayTypeEthernetGsm,
        GatewayType.Deactivated => StringResources.GatewayTypeDeactivated,
        _ => string.Empty
    };
}

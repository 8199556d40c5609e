using Dlms.InteractionLevel.DlmsObjectModels.Enums.PushSetup;
using PrinoFen.Assets;

namespace PrinoFen.ViewModels.Configuration.PushSetup;

/// <summary>
/// Transport choice of the push destination; only the transports the meter offers are listed.
/// </summary>
public record ServiceTypeItem(ServiceType Type, string Name)
{
    public ServiceTypeItem(ServiceType type) : this(type, GetTitle(type))
    {
    }

    public static string GetTitle(ServiceType type) => type switch
    {
        ServiceType.Tcp => StringResources.ServiceTypeTcp,
        ServiceType.Hdlc => StringResources.ServiceTypeHdlc,
        ServiceType.Disabled => StringResources.ServiceTypeDisabled,
        _ => type.ToString()
    };
}

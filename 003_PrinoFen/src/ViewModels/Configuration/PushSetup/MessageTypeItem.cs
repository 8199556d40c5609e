using Dlms.InteractionLevel.DlmsObjectModels.Enums.PushSetup;
using PrinoFen.Assets;

namespace PrinoFen.ViewModels.Configuration.PushSetup;

/// <summary>
/// Message format choice of the push destination.
/// </summary>
public record MessageTypeItem(MessageType Type, string Name)
{
    public MessageTypeItem(MessageType type) : this(type, GetTitle(type))
    {
    }

    /// <summary>
    /// Formats without a localized title show their enum name instead.
    /// </summary>
    public static string GetTitle(MessageType type) => type switch
    {
        MessageType.CosemApdu => StringResources.MessageTypeCosemApdu,
        MessageType.CosemApduXml => StringResources.MessageTypeCosemApduXml,
        _ => type.ToString()
    };
}

using Avalonia.Media;
using Dlms.Client.DlmsObjectModels;

namespace PrinoFen.ViewModels.PassportInformation;

/// <summary>
/// A title and value row of the passport, statistics and network-parameter lists. Header rows
/// carry a background colour and no object.
/// </summary>
public class InformationListItem
{
    public InformationListItem(SpodesObject spodesObj, string title, string value)
        : this(spodesObj, title, value, null)
    {
    }

    public InformationListItem(SpodesObject spodesObj, string title, string value, SolidColorBrush? color)
    {
        SpodesObj = spodesObj;
        Title = title;
        Value = value;
        Background = color;
    }

    public SpodesObject SpodesObj { get; }

    public string Title { get; }

    public string Value { get; }

    public SolidColorBrush? Background { get; }
}

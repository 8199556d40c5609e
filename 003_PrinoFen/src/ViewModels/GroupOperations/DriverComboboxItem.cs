using System.IO;

namespace PrinoFen.ViewModels.GroupOperations;

/// <summary>
/// One driver file of one manufacturer. The parameter names match the properties, so
/// System.Text.Json can rebuild it from an .iwc file.
/// </summary>
public record DriverComboboxItem(string Manufacturer, string Id)
{
    public string Title => $"{Manufacturer} {Path.GetFileNameWithoutExtension(Id)}";
}

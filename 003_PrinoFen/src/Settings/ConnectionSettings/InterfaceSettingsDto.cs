/*
 * Holds the selected interface type, which stays null when unset.
 */
using PrinoFen.ViewModels.Settings.ConnectionSettings;

namespace PrinoFen.Settings.ConnectionSettings;

public class InterfaceSettingsDto
{
    public InterfaceType? InterfaceType { get; set; }
}

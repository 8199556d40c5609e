/*
 * Pairs an Ethernet mode byte with the name shown in the combo box.
 */
namespace PrinoFen.ViewModels.Shared;

public record EthernetModeComboboxItem(byte Mode, string Name);

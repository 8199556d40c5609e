/*
 * Pairs a ModemMode with the name shown in the mode combo box.
 */
using Dlms.InteractionLevel.DriverSystem.Services.Models.GSM;

namespace PrinoFen.ViewModels.Shared;

public record ModemModeComboboxItem(ModemMode Mode, string Name);

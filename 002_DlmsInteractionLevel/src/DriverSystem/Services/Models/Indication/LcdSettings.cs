using Dlms.InteractionLevel.Extensions;

namespace Dlms.InteractionLevel.DriverSystem.Services.Models.Indication;

/// <summary>
/// LCD back-light mode, one unsigned byte on the wire.
/// </summary>
public enum LcdSettings : byte
{
    [LocalizedDescription(nameof(Resources.BacklightAlways), typeof(Resources))]
    Constant = 0,
    [LocalizedDescription(nameof(Resources.BacklightAuto), typeof(Resources))]
    OnAndOff = 1
}

/*
 * Carries a meter clock reading as a DlmsDateTime plus an optional integer time zone. Both can be
 * changed after construction.
 */
using Dlms.Client.Apdu;
using Dlms.Client.Extensions;
using Dlms.Client.Types.Date;
using Dlms.InteractionLevel.DlmsObjectModels;
using Dlms.InteractionLevel.DlmsObjectModels.Converters;
using Dlms.InteractionLevel.DlmsObjectModels.Enums;
using Dlms.InteractionLevel.DlmsObjectModels.Objects;
using Dlms.InteractionLevel.DlmsObjectModels.Responses;
using Dlms.InteractionLevel.DlmsObjectModels.Types;

namespace Dlms.InteractionLevel.DriverSystem.Services.Models.Clock;

public class ClockModel
{
    public ClockModel(DlmsDateTime time, int? timeZone)
    {
        Time = time;
        TimeZone = timeZone;
    }

    public DlmsDateTime Time { get; set; }
    /// <summary>
    /// Nullable, so a clock model can be built without a time zone value.
    /// </summary>
    public int? TimeZone { get; set; }
}

/*
 * Models a day profile as an id plus its scheduled actions, converted to and from APDU structures.
 * ToApdu emits a two-element structure of an Unsigned id and an Array of action structures, and
 * Parse accepts that same shape.
 */
using Dlms.Client.Apdu;

namespace Dlms.InteractionLevel.DlmsObjectModels.Objects;

public class DayProfile
{
    public DayProfile(byte dayId, DayProfileAction[] daySchedules)
    {
        DayId = dayId;
        DaySchedules = daySchedules;
    }

    public byte DayId { get; set; }

    public DayProfileAction[] DaySchedules { get; set; }

    public ApduStructure ToApdu()
    {
        var parts = new List<ApduObject>();
        foreach (var schedule in DaySchedules)
        {
            var apdu = schedule.ToApdu();
            parts.Add(apdu);
        }

        // The order is the id first, then the action array, which matches the order Parse reads.
        return new ApduStructure(new List<ApduObject>
        {
            new ApduObject(DlmsDataType.Unsigned, DayId),
            new ApduObject(DlmsDataType.Array, new ApduStructure(parts))
        });
    }

    internal static DayProfile? Parse(ApduStructure rawDay)
    {
        // Elements beyond the first two are ignored.
        if (rawDay.Objects.Count < 2)
        {
            return null;
        }

        var dayId = rawDay.Objects[0];
        if (dayId.DataType != DlmsDataType.Unsigned)
        {
            return null;
        }

        var id = (byte)dayId.Value!;
        var list = rawDay.Objects[1];
        if (list.DataType != DlmsDataType.Array)
        {
            return null;
        }

        var dayProfileActions = list.Value as ApduStructure;

        var actions = new List<DayProfileAction>();
        foreach (var action in dayProfileActions!.Objects)
        {
            // One unparseable action makes the whole day null rather than returning a partial
            // list.
            var profileAction = DayProfileAction.Parse(action);
            if (profileAction == null)
            {
                return null;
            }

            actions.Add(profileAction);
        }

        return new DayProfile(id, actions.ToArray());
    }
}

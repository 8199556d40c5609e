using Dlms.Client.DlmsObjectModels;
using Dlms.InteractionLevel.DlmsObjectModels.Objects;
using Dlms.InteractionLevel.DriverSystem.Services.Models.CurrentReadings;

namespace Dlms.InteractionLevel.DriverSystem.Services.Stem;

/// <summary>
/// The direction in which the phase angle is counted is one boolean data object. Without that
/// object Read returns null and Write returns false.
/// </summary>
public class StemAngleDirectionService : IAngleDirectionService
{
    public async Task<AngleDirection> Read(DlmsManager dlmsManager)
    {
        var angleDirection = dlmsManager.Objects.GetObject<DlmsData<bool>>(SpodesObject.AngleDirection);
        if (angleDirection == null)
            return null;
        if (!await angleDirection.UpdateValue(dlmsManager))
            return null;
        return new AngleDirection(angleDirection.Value.Value);
    }

    public async Task<bool> Write(DlmsManager dlmsManager, AngleDirection model)
    {
        var angleDirection = dlmsManager.Objects.GetObject<DlmsData<bool>>(SpodesObject.AngleDirection);
        if (angleDirection == null)
            return false;
        angleDirection.Value.Value = model.IsDefaultAngleDirection;
        return (await angleDirection.WriteValue(dlmsManager, angleDirection.Value.Index)).IsOk;
    }
}

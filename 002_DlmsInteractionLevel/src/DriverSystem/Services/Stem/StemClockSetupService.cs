/*
 * Reads and writes the meter clock through the SPODES clock object held by a DlmsManager. Reading
 * fetches the timezone first, only when the object reports it available, then fetches the time,
 * and packages both into a ClockModel. Writing assigns the time on the local object and writes
 * only the time attribute.
 */
using System.Threading.Tasks;
using Dlms.Client.DlmsObjectModels;
using Dlms.Client.Types.Date;
using Dlms.InteractionLevel.DlmsObjectModels.Objects;
using Dlms.InteractionLevel.DriverSystem.Services.Models.Clock;

namespace Dlms.InteractionLevel.DriverSystem.Services.Stem
{
    /// <inheritdoc />
    public class StemClockSetupService : IClockSetupService
    {
        /// <inheritdoc />
        public async Task<ClockModel> UpdateClock(DlmsManager instance)
        {
            // A missing clock object or any failed read yields default rather than a partial
            // model.
            var clockObj = instance.Objects.GetObject<DlmsClock>(SpodesObject.Clock);
            if (clockObj == null)
                return default;

            int? timeZone = default;
            // When the timezone attribute is unavailable, timeZone stays null and only the time is
            // read.
            if (clockObj.Timezone.IsAvailable)
            {
                var operation = await clockObj.UpdateValue(instance, DlmsClock.Index.Timezone);
                if (!operation.IsOk)
                    return default;
                timeZone = clockObj.Timezone.Value;
            }

            var clockUpdateResult = await clockObj.UpdateValue(instance, DlmsClock.Index.Time);
            if (!clockUpdateResult.IsOk)
                return default;

            return new ClockModel(clockObj.CurrentTime.Value, timeZone);
        }

        /// <inheritdoc />
        public async Task<bool> WriteTimeHard(DlmsDateTime time, DlmsManager instance)
        {
            var clockObj = instance.Objects.GetObject<DlmsClock>(SpodesObject.Clock);
            if (clockObj == null)
                return false;
            // The time is set on the object before WriteValues, which is given only the index of
            // the time attribute.
            clockObj.CurrentTime.Value = time;
            var operation = await clockObj.WriteValues(instance, new [] { DlmsClock.Index.Time });
            if (!operation.IsOk)
                return false;
            return true;
        }
    }
}

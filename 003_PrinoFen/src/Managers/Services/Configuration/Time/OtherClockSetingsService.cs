/*
 * Reads and writes the summer-time flag of a meter's clock. It works on the clock object from the
 * manager's object list and exchanges attribute 8 with the meter. Update returns the flag, or null
 * when the clock is missing, the read fails or an exception is thrown, so null covers every
 * failure. Write returns true only when the meter accepts the new value, and false for a missing
 * clock, a rejected write or an exception.
 */
using Dlms.Client.DlmsObjectModels;
using Dlms.InteractionLevel.DlmsObjectModels.Objects;
using Dlms.InteractionLevel.DriverSystem.Services.Models.Sntp;
using PrinoFen.Assets;
using PrinoFen.Helpers;
using System;
using System.Threading.Tasks;

namespace PrinoFen.Managers.Services.Configuration.Time
{
    internal class OtherClockSetingsService
    {
        public async Task<bool?> Update(MeterManager instance)
        {
            StatusPanelHelper.Send(StringResources.ReadBegin);
            try
            {
                DlmsClock clockObj = instance.Manager.Objects.GetObject<DlmsClock>(SpodesObject.Clock);
                if (clockObj == null)
                {
                    StatusPanelHelper.Send(StringResources.UnsupportedError);
                    return null;
                }

                // Only attribute 8 is refreshed, and IsSummerTimeEnabled is then read from the
                // clock object. A false result is a real value read from the meter, distinct from
                // the null that marks failure.
                var res = await clockObj.UpdateValues(instance.Manager, new byte[] { 8 });
                if (!res.IsOk)
                {
                    StatusPanelHelper.Send(StringResources.ReadError);
                    return null;
                }

                bool val = clockObj.IsSummerTimeEnabled.Value;

                StatusPanelHelper.Send(StringResources.ReadFinish);
                return val;
            }
            catch
            {
                StatusPanelHelper.Send(StringResources.ReadError);
            }
            return null;
        }
        public async Task<bool> Write(bool isSummerTimeEnabled, MeterManager instance)
        {
            StatusPanelHelper.Send(StringResources.WriteBegin);
            try
            {
                DlmsClock clockObj = instance.Manager.Objects.GetObject<DlmsClock>(SpodesObject.Clock);
                if (clockObj == null)
                {
                    StatusPanelHelper.Send(StringResources.UnsupportedError);
                    return false;
                }

                // The flag is placed in the clock object before attribute 8 is written. This
                // method does not restore the previous value if the write fails.
                clockObj.IsSummerTimeEnabled.Value = isSummerTimeEnabled;

                var res = await clockObj.WriteValues(instance.Manager, new byte[] { 8 });
                if (!res.IsOk)
                {
                    StatusPanelHelper.Send(StringResources.WriteError);
                    return false;
                }

                StatusPanelHelper.Send(StringResources.WriteFinish);
                return true;
            }
            catch
            {
                StatusPanelHelper.Send(StringResources.WriteError);
            }
            return false;
        }
    }
}

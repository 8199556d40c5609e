/*
 * Reads and sets a meter's clock by working directly on the clock object taken from the manager's
 * object list, rather than through a driver service. Each method gets the clock object, sets or
 * refreshes the values it needs, and exchanges them with the meter by attribute index or method
 * number. It then reports begin, finish, unsupported or error on the status panel. Write methods
 * place the new value in the clock object before sending it.
 */
using Dlms.Client.DlmsObjectModels;
using Dlms.Client.Types.Date;
using Dlms.InteractionLevel.DlmsObjectModels.Objects;
using PrinoFen.Assets;
using PrinoFen.Helpers;
using System;
using System.Threading.Tasks;

namespace PrinoFen.Managers.Services.Configuration.Time
{
    public class ClockSetupService
    {
        public async Task<ClockModel> UpdateClock(MeterManager instance)
        {
            StatusPanelHelper.Send(StringResources.ReadBegin);
            try
            {
                // A missing clock object is reported as unsupported, not as a read error.
                DlmsClock clockObj = instance.Manager.Objects.GetObject<DlmsClock>(SpodesObject.Clock);
                if (clockObj == null)
                {
                    StatusPanelHelper.Send(StringResources.UnsupportedError);
                    return null;
                }

                // The time zone is read only when the clock object marks it as available.
                // Otherwise the model carries null: a clock without that attribute yields a model
                // with only the time filled in.
                int? timeZone = null;
                if (clockObj.Timezone.IsAvailable)
                {
                    // Attribute 3 is fetched on its own before attribute 2, and its value is taken
                    // from Timezone once that read succeeds. A failure here stops the whole read
                    // and returns null.
                    var res1 = await clockObj.UpdateValues(instance.Manager, new byte[] { 3 });
                    if (!res1.IsOk)
                    {
                        StatusPanelHelper.Send(StringResources.ReadError);
                        return null;
                    }

                    timeZone = clockObj.Timezone.Value;
                }

                var res = await clockObj.UpdateValues(instance.Manager, new byte[] { 2 });
                if (!res.IsOk)
                {
                    StatusPanelHelper.Send(StringResources.ReadError);
                    return null;
                }

                // CurrentTime holds the value just refreshed from attribute 2.
                ClockModel model = new(clockObj.CurrentTime.Value, timeZone);
                StatusPanelHelper.Send(StringResources.ReadFinish);
                return model;
            }
            catch
            {
                StatusPanelHelper.Send(StringResources.ReadError);
            }
            return null;
        }

        public async Task<bool> WriteTimeHard(DlmsDateTime time, MeterManager instance)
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

                // The time is placed in the clock object first, and then attribute 2 is written.
                clockObj.CurrentTime.Value = time;

                var res = await clockObj.WriteValues(instance.Manager, new byte[] { 2 });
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
        public async Task<bool> SoftShift(short time, MeterManager instance)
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

                // The shift amount goes into the SoftTimeShift parameter, and then method 6 of the
                // clock object is invoked. The short is passed unchanged, with no range check
                // here.
                clockObj.SoftTimeShift.Parameter = time;

                var res = await clockObj.Execute(instance.Manager, 6);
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
        public async Task<bool> WriteTimezone(int timezone, MeterManager instance)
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

                // As with the time, the value is placed in Timezone and then attribute 3 is
                // written; the int is not range-checked here.
                clockObj.Timezone.Value = timezone;

                var res = await clockObj.WriteValues(instance.Manager, new byte[] { 3 });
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

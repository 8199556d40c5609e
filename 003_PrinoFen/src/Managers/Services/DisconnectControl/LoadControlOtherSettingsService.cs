/*
 * Reads and writes the meter's automatic switch-on count, a uint data object looked up under
 * SpodesObject.AutomaticSwitchOnCount. Both methods fetch the object and pass its Value attribute
 * to MeterManager.Update or Write. Each posts begin, then finish, error or unsupported. A missing
 * object, a false write or an exception inside the try becomes null or false.
 */
using Dlms.Client.DlmsObjectModels;
using Dlms.InteractionLevel.DlmsObjectModels.Objects;
using PrinoFen.Assets;
using PrinoFen.Helpers;
using System.Threading.Tasks;

namespace PrinoFen.Managers.Services.DisconnectControl
{
    public class LoadControlOtherSettingsService
    {
        public async Task<LoadControlOtherSettingsModel> UpdateValue(MeterManager instance)
        {
            StatusPanelHelper.Send(StringResources.ReadBegin);
            try
            {
                var obj = instance.Manager.Objects.GetObject<DlmsData<uint>>(SpodesObject.AutomaticSwitchOnCount);
                if (obj == null)
                {
                    StatusPanelHelper.Send(StringResources.UnsupportedError);
                    return null;
                }

                // The model is created only after the awaited read completes. If the read throws,
                // ReadFinish is skipped and null is returned.
                var model = new LoadControlOtherSettingsModel()
                {
                    AutomaticSwitchOnCount = await instance.Update(obj, obj.Value)
                };

                StatusPanelHelper.Send(StringResources.ReadFinish);
                return model;
            }
            catch
            {
                StatusPanelHelper.Send(StringResources.ReadError);
                return null;
            }
        }

        public async Task<bool> WriteValue(MeterManager instance, uint automaticSwitchOnCount)
        {
            StatusPanelHelper.Send(StringResources.WriteBegin);
            try
            {
                var obj = instance.Manager.Objects.GetObject<DlmsData<uint>>(SpodesObject.AutomaticSwitchOnCount);
                if (obj == null)
                {
                    StatusPanelHelper.Send(StringResources.UnsupportedError);
                    return false;
                }

                // Set locally before Write receives the attribute. The local value stays changed
                // if the write fails.
                obj.Value.Value = automaticSwitchOnCount;
                var status = await instance.Write(obj, obj.Value);

                if (status)
                    StatusPanelHelper.Send(StringResources.WriteFinish);
                else
                    StatusPanelHelper.Send(StringResources.WriteError);

                return status;
            }
            catch
            {
                StatusPanelHelper.Send(StringResources.WriteError);
                return false;
            }
        }
    }
}

/*
 * Holds the meter's automatic switch-on count as a SpodesValueModel.
 */
namespace PrinoFen.Managers.Services.DisconnectControl
{
    public class LoadControlOtherSettingsModel
    {
        public SpodesValueModel<uint> AutomaticSwitchOnCount { get; set; }
    }
}

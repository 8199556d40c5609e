/*
 * Extends the push-setup settings with the push state, so one object carries both settings and
 * state.
 */
using Dlms.InteractionLevel.DlmsObjectModels;
using Dlms.InteractionLevel.DlmsObjectModels.Enums.PushSetup;

namespace Dlms.InteractionLevel.DriverSystem.Services.Models.Push
{
    public class PushSetupModelWithState : PushSetupModel
    {
        public MeterValue<PushState> State { get; set; } = new MeterValue<PushState>();
    }
}

/*
 * Groups push-setup settings read from a meter, each wrapped in a MeterValue created up front.
 */
using Dlms.InteractionLevel.DlmsObjectModels;
using Dlms.InteractionLevel.DlmsObjectModels.Enums.PushSetup;
using Dlms.InteractionLevel.DlmsObjectModels.Objects;

namespace Dlms.InteractionLevel.DriverSystem.Services.Models.Push
{
    /// <summary>
    /// Unlike the sibling models, this class does not derive from BaseServiceResponse;
    /// PushSetupModelWithState extends it.
    /// </summary>
    public class PushSetupModel
    {
        public MeterValue<ushort> RepetitionDelay { get; set; } = new MeterValue<ushort>();
        public MeterValue<byte> NumberOfRetries { get; set; } = new MeterValue<byte>();
        public MeterValue<PushSendDestinationAndMethod> SendDestinationAndMethod { get; set; } = new MeterValue<PushSendDestinationAndMethod>();

    }
}

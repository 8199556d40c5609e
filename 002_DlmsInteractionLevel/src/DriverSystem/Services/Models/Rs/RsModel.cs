/*
 * Describes two serial-port setups as one service response. RsModels derives from
 * BaseServiceResponse and holds two RsSettings, each with timeouts, a device address and a
 * BaudRate-typed speed, all wrapped in MeterValue and created at construction.
 */
using Dlms.InteractionLevel.DlmsObjectModels;
using Dlms.InteractionLevel.DlmsObjectModels.Objects;

namespace Dlms.InteractionLevel.DriverSystem.Services.Models.Rs
{
    public class RsModels : BaseServiceResponse
    {
        /// <summary>
        /// The first and second port settings are distinct instances, so changing one leaves the
        /// other untouched.
        /// </summary>
        public RsSettings FirstRS { get; set; } = new RsSettings();
        public RsSettings SecondRS { get; set; } = new RsSettings();
    }

    public class RsSettings
    {
        public MeterValue<ushort> InactivityTimeout { get; set; } = new MeterValue<ushort>();
        public MeterValue<ushort> InterCharachterTimeout { get; set; } = new MeterValue<ushort>();
        public MeterValue<BaudRate> CommunicationSpeed { get; set; } = new MeterValue<BaudRate>();
        public MeterValue<ushort> DeviceAddress { get; set; } = new MeterValue<ushort>();
        public MeterValue<ushort> Timeout { get; set; } = new MeterValue<ushort>();
    }
}

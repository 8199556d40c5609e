/*
 * Service response holding two ushort timeout readings, each MeterValue created up front so it
 * starts non-null.
 */
using Dlms.InteractionLevel.DlmsObjectModels;

namespace Dlms.InteractionLevel.DriverSystem.Services.Models.Optoport
{
    public class OptoportModel : BaseServiceResponse
    {
        public MeterValue<ushort> InactivityTimeout { get; set; } = new MeterValue<ushort>();
        public MeterValue<ushort> InterCharachterTimeout { get; set; } = new MeterValue<ushort>();
    }
}

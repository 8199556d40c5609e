/*
 * Models timestamped telemetry samples. Each TelemetryItem holds per-phase currents and voltages
 * plus active, reactive and total power and a power coefficient, and TelemetryResponse wraps a
 * list of such items.
 */
using System.Collections.Generic;
using Dlms.Client.Types.Date;
using Dlms.InteractionLevel.DataTypes;

namespace Dlms.InteractionLevel.DriverSystem.Services.Stem
{
    public class TelemetryItem { 
        public DlmsDateTime TimeStamp { get; set; }
        public ScalableValue AmperageA { get; set; }
        public ScalableValue AmperageB { get; set; }
        public ScalableValue AmperageC { get; set; }
        public ScalableValue VoltageA { get; set; }
        public ScalableValue VoltageB { get; set; }
        public ScalableValue VoltageC { get; set; }
        public ScalableValue ActivePower { get; set; }
        public ScalableValue ReactivePower { get; set; }
        public ScalableValue Power { get; set; }
        public ScalableValue PowerCoefficent { get; set; }
        /// <summary>
        /// Builds a new array on every access in a fixed order: three currents, three voltages,
        /// then active, reactive and total power and the power coefficient. Unset values appear as
        /// null entries.
        /// </summary>
        public ScalableValue[] AllElements => new ScalableValue[] { 
            AmperageA, AmperageB, AmperageC, 
            VoltageA, VoltageB, VoltageC,
            ActivePower, ReactivePower, Power, PowerCoefficent};
    }
    public class TelemetryResponse
    {
        /// <summary>
        /// Stores the given list itself, not a copy, and a null argument is kept as null. Data has
        /// no setter, but its contents stay mutable.
        /// </summary>
        public TelemetryResponse(List<TelemetryItem> data)
        {
            Data = data;
        }

        public List<TelemetryItem> Data { get; } 

    }
}

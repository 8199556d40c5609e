/*
 * Holds one decoded entry of a frequency profile: its position, the time it is stamped with, and
 * its value with a scaler.
 */
using Dlms.InteractionLevel.DataTypes;

namespace Dlms.InteractionLevel.DlmsObjectModels.FrequencyProfile
{
    public class FrequencyProfileRecord
    {
        public uint Index { get; set; }
        public DateTime TimeStamp { get; set; }
        public ScalableValue Value { get; set; }
    }
}

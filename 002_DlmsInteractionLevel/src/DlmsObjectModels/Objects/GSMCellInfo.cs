/*
 * Plain holder for a cell id, location id, signal quality and Ber value, with no logic.
 */
namespace Dlms.InteractionLevel.DlmsObjectModels.Objects
{
    public class GSMCellInfo
    {
        public string CellId { get; set; }

        public ushort LocationId { get; set; }

        public byte SignalQuality { get; set; }

        public byte Ber { get; set; }
    }
}

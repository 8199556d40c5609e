/*
 * Holds a register's scaler and unit and parses them from a two-element APDU structure.
 */
using Dlms.Client.Apdu;
using Dlms.Client.Common.Enums;

namespace Dlms.InteractionLevel.DlmsObjectModels.Types;

public class DlmsRegisterScalerUnitStructure
{
    public int Scaler { get; set; }
    public DlmsUnit Unit { get; set; }

    public DlmsRegisterScalerUnitStructure(int scaler, DlmsUnit unit)
    {
        Unit = unit;
        Scaler = scaler;
    }

    public DlmsRegisterScalerUnitStructure()
    {
    }

    public override string ToString()
    {
        return $"{Unit} {Scaler}";
    }

    public static DlmsRegisterScalerUnitStructure? Parse(ApduObject apdu)
    {
        if (apdu.Value is ApduStructure apduStructure)
        {
            if (apduStructure.Count < 2)
            {
                return null;
            }

            var o1 = apduStructure.Objects[0];
            var o2 = apduStructure.Objects[1];
            // A conversion failure in either element is caught and yields null, as do a
            // non-structure value and fewer than two elements.
            try
            {
                var scaller = Convert.ToInt32(o1.Value);
                // Only the low byte of the second element becomes the unit; for example, 0x0123
                // masks to 0x23.
                var unit = (DlmsUnit)(Convert.ToInt32(o2.Value) & 0xff);
                return new DlmsRegisterScalerUnitStructure(scaller, unit);
            }
            catch
            {
                return null;
            }
        }

        return null;
    }
}

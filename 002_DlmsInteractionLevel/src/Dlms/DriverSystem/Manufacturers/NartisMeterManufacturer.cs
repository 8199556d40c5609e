/*
 * Concrete manufacturer with a fixed identifier; all driver loading is inherited.
 */
namespace Dlms.DriverSystem.Manufacturers
{
    public class NartisMeterManufacturer : AbstractMeterManufacturer
    {
        public NartisMeterManufacturer() : base("RAO")
        {
        }
    }
}


/*
 * Concrete manufacturer with its own fixed identifier and inherited driver loading.
 */
namespace Dlms.DriverSystem.Manufacturers
{
    public class ValtaNexMeterManufacturer : AbstractMeterManufacturer
    {
        public ValtaNexMeterManufacturer() : base("NME")
        {
        }
    }
}

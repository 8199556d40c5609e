/*
 * Describes a meter manufacturer by identifier and loads its driver files from a folder that is
 * set after construction.
 */
using System.Text.Json;

namespace Dlms.DriverSystem.Manufacturers
{

    public abstract class AbstractMeterManufacturer
    {
        public string Id { get; }

        public string? Folder { get; private set; }


        public List<string>? DriverList { get; private set; }

        public AbstractMeterManufacturer(string id)
        {
            Id = id;
        }

        /// <summary>
        /// Must run before GetBaseDriver or LoadDriver, since both combine file names with Folder,
        /// which is null until then.
        /// </summary>
        public void LoadDriverList(string directory, List<string> driverList)
        {
            Folder = directory;
            DriverList = driverList;

        }

        public async Task<RenrilioDriver?> GetBaseDriver()
        {
            // The manufacturer's base driver is always the file Base.ipd in Folder.
            return await RenrilioDriver.Load(Path.Combine(Folder, "Base.ipd"), Id, "Base.ipd");
        }

        public async Task<RenrilioDriver?> LoadDriver(string fileName)
        {
            return await RenrilioDriver.Load(Path.Combine(Folder, fileName), Id, fileName);
        }
    }

}

/*
 * Finds manufacturer classes by reflection and keeps only those whose driver folder holds the base
 * driver file. A caller then picks one manufacturer to fetch its base driver. Init must run first:
 * it fills the static Manufacturers list, then prunes it against the folder. SelectManufacturer
 * must succeed before GetBaseManufacturerDriver, which reads the selected instance.
 */
using Dlms.Client.DlmsObjectModels;
using Dlms.DriverSystem.Manufacturers;
using System.Reflection;

namespace Dlms.DriverSystem;

public class DriverManager
{
    private static readonly string _baseDriverName = "Base.ipd";
    private static string _driverFolder = "";

    /// <summary>
    /// Static and shared by every DriverManager instance; Init replaces this list and then shrinks
    /// it.
    /// </summary>
    public static List<AbstractMeterManufacturer> Manufacturers { get; protected set; } = new List<AbstractMeterManufacturer>();
    private AbstractMeterManufacturer? _selectedManufacturer;

    public DriverManager()
    {
    }

    /// <summary>
    /// Returns false and keeps any previous selection when no manufacturer has the given Id.
    /// </summary>
    public bool SelectManufacturer(string manufacturerId)
    {
        var man = Manufacturers.FirstOrDefault(d => d.Id == manufacturerId);
        if (man is null)
        {
            return false;
        }

        _selectedManufacturer = man;

        return true;
    }

    public RenrilioDriver GetBaseDriver()
    {
        return RenrilioDriver.MinimalDriver();
    }

    public static async Task Init(string folder)
    {
        await LoadManufacturers();
        await LoadDriverList(folder);
    }

    private static async Task LoadManufacturers()
    {
        var parent = typeof(AbstractMeterManufacturer);

        // Only types in this assembly that derive from AbstractMeterManufacturer are instantiated,
        // each through its parameterless constructor.
        Manufacturers = new Assembly[]
        {
            typeof(DriverManager).Assembly
        }.SelectMany(t => t.GetTypes())
            .Where(p => p.GetTypeInfo().IsSubclassOf(parent))
            .ToList()
            .Select(t => (AbstractMeterManufacturer)Activator.CreateInstance(t))
            .ToList();
    }

    public static async Task LoadDriverList(string folder)
    {
        _driverFolder = folder;


        List<AbstractMeterManufacturer> removes = new();
        var manufacturers = Directory.GetDirectories(_driverFolder).Select(d => Path.GetFileName(d)).ToList();
        foreach (var manufacturer in Manufacturers)
        {
            // A manufacturer survives only if a subfolder named exactly its Id exists and holds
            // Base.ipd, e.g. Id "X" needs folder/X/Base.ipd.
            if (manufacturers.Contains(manufacturer.Id))
            {
                var folderPath = Path.Combine(_driverFolder, manufacturer.Id);
                if (File.Exists(Path.Combine(folderPath, _baseDriverName)))
                {
                    // File names, not full paths, of every .ipd file, Base.ipd included.
                    var meters = Directory.GetFiles(folderPath)
                        .Where(d => d.EndsWith(".ipd"))
                        .Select(d => Path.GetFileName(d)).ToList();
                    manufacturer.LoadDriverList(folderPath, meters);
                }
                else
                {
                    removes.Add(manufacturer);
                }
            }
            else
            {
                removes.Add(manufacturer);
            }
        }

        // Removal waits until here because changing Manufacturers inside the foreach over it would
        // throw.
        foreach (var remove in removes)
        {
            Manufacturers.Remove(remove);
        }
    }

    public async Task<RenrilioDriver?> GetBaseManufacturerDriver()
    {
        return await _selectedManufacturer.GetBaseDriver();
    }
}

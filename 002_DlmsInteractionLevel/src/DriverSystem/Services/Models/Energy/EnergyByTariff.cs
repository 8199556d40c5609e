/*
 * Holds one tariff's energy figures: active and reactive import and export plus a total active
 * energy, each a ScalableValue set through the constructor.
 */
using Dlms.InteractionLevel.DataTypes;

namespace Dlms.InteractionLevel.DriverSystem.Services.Models.Energy;

public class EnergyByTariff
{
    /// <summary>
    /// Parameter order differs from property order, since activeImport follows reactiveImport, so
    /// positional callers must match this order.
    /// </summary>
    public EnergyByTariff(int tariff, ScalableValue activeExport, ScalableValue reactiveExport, ScalableValue reactiveImport, ScalableValue activeImport, ScalableValue activeEnergy)
    {
        Tariff = tariff;
        ActiveExport = activeExport;
        ReactiveExport = reactiveExport;
        ReactiveImport = reactiveImport;
        ActiveImport = activeImport;
        ActiveEnergy = activeEnergy;
    }

    public int Tariff { get; set; }
    public ScalableValue ActiveExport { get; set; }
    public ScalableValue ReactiveExport { get; set; }
    public ScalableValue ReactiveImport { get; set; }
    public ScalableValue ActiveImport { get; set; }
    public ScalableValue ActiveEnergy { get; set; }
}

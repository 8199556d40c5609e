/*
 * Energy report at a time stamp: a summary entry, a per-tariff list, and two loss values the
 * constructor leaves unset.
 */
using System.Text.Json.Serialization;
using Dlms.InteractionLevel.DataTypes;

namespace Dlms.InteractionLevel.DriverSystem.Services.Models.Energy;

public class EnergyReportModel:BaseServiceResponse
{
  public EnergyReportModel(DateTime timeStamp, EnergyByTariff summaryEnergy, List<EnergyByTariff> energyByTariffs)
  {
    TimeStamp = timeStamp;
    SummaryEnergy = summaryEnergy;
    EnergyByTariffs = energyByTariffs;
  }

  public DateTime TimeStamp { get; set; }
  public EnergyByTariff SummaryEnergy { get; set; }
  /// <summary>
  /// The constructor overwrites this initializer with whatever list the caller passes.
  /// </summary>
  public List<EnergyByTariff> EnergyByTariffs { get; set; } = new();
  public ScalableValue TransformLosses { get; set; }
  public ScalableValue LineLosses { get; set; }
}

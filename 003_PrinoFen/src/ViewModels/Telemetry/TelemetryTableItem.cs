namespace PrinoFen.ViewModels.Telemetry
{
  /// <summary>
  /// An immutable telemetry table row where every reading is already formatted as a string.
  /// </summary>
  public record TelemetryTableItem(string TimeStamp, string AmperageA, string AmperageB, string AmperageC, string VoltageA, string VoltageB, string VoltageC, string ActivePower, string ReactivePower, string Power, string PowerCoefficent);
}

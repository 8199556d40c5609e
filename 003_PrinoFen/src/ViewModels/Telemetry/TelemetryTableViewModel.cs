/*
 * Turns a list of telemetry readings into table rows and column headers for a bound view. Update
 * clears Cells and adds one row per reading, with each value passed through ToString(6) and any
 * missing value shown as an empty string. It then sets the nine column titles from the first
 * reading's unit descriptions.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using Dlms.InteractionLevel.DriverSystem.Services.Stem;
using PrinoFen.Assets;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace PrinoFen.ViewModels.Telemetry
{
    public partial class TelemetryTableViewModel : ObservableObject
    {
        /// <summary>
        /// Each field becomes a change-notifying property through ObservableProperty and stays
        /// empty until an Update call gets a non-empty list.
        /// </summary>
        [ObservableProperty] private string _amperageATitle = string.Empty;
        [ObservableProperty] private string _amperageBTitle = string.Empty;
        [ObservableProperty] private string _amperageCTitle = string.Empty;
        [ObservableProperty] private string _voltageATitle = string.Empty;
        [ObservableProperty] private string _voltageBTitle = string.Empty;
        [ObservableProperty] private string _voltageCTitle = string.Empty;
        [ObservableProperty] private string _activePowerTitle = string.Empty;
        [ObservableProperty] private string _reactivePowerTitle = string.Empty;
        [ObservableProperty] private string _powerTitle = string.Empty;

        /// <summary>
        /// Get-only, so bindings keep the same collection while Update swaps its contents.
        /// </summary>
        public ObservableCollection<TelemetryTableItem> Cells { get; } = new();

        /// <summary>
        /// When a quantity is null, GetUnitDescription is not called and string.Format receives
        /// null, which it renders as empty text.
        /// </summary>
        private void UpdateTitles(TelemetryItem item)
        {
            AmperageATitle = string.Format(StringResources.TelemetryTableAmperageATitle, item.AmperageA?.GetUnitDescription());
            AmperageBTitle = string.Format(StringResources.TelemetryTableAmperageBTitle, item.AmperageB?.GetUnitDescription());
            AmperageCTitle = string.Format(StringResources.TelemetryTableAmperageCTitle, item.AmperageC?.GetUnitDescription());
            VoltageATitle = string.Format(StringResources.TelemetryTableVoltageATitle, item.VoltageA?.GetUnitDescription());
            VoltageBTitle = string.Format(StringResources.TelemetryTableVoltageBTitle, item.VoltageB?.GetUnitDescription());
            VoltageCTitle = string.Format(StringResources.TelemetryTableVoltageCTitle, item.VoltageC?.GetUnitDescription());
            ActivePowerTitle = string.Format(StringResources.TelemetryTableActivePowerTitle, item.ActivePower?.GetUnitDescription());
            ReactivePowerTitle = string.Format(StringResources.TelemetryTableReactivePowerTitle, item.ReactivePower?.GetUnitDescription());
            PowerTitle = string.Format(StringResources.TelemetryTablePowerTitle, item.Power?.GetUnitDescription());
        }

        public void Update(List<TelemetryItem> data)
        {
            // Clearing comes before the empty check, so an empty list empties the table but leaves
            // the titles as they were.
            Cells.Clear();

            // This guard matters because First() below would throw on an empty list.
            if (!data.Any()) return;

            foreach (var item in data)
            {
                // PowerCoefficent fills a row column but has no matching title property here.
                Cells.Add(new TelemetryTableItem(
                    item.TimeStamp.ToSystemDateTime().ToString(),
                    item.AmperageA?.ToString(6) ?? string.Empty,
                    item.AmperageB?.ToString(6) ?? string.Empty,
                    item.AmperageC?.ToString(6) ?? string.Empty,
                    item.VoltageA?.ToString(6) ?? string.Empty,
                    item.VoltageB?.ToString(6) ?? string.Empty,
                    item.VoltageC?.ToString(6) ?? string.Empty,
                    item.ActivePower?.ToString(6) ?? string.Empty,
                    item.ReactivePower?.ToString(6) ?? string.Empty,
                    item.Power?.ToString(6) ?? string.Empty,
                    item.PowerCoefficent?.ToString(6) ?? string.Empty));
            }

            // Only the first reading sets the units, so for readings [r1, r2] the headers come
            // from r1 alone.
            UpdateTitles(data.First());
        }
    }
}

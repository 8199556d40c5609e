/*
 * Sets the series' visibility from the archive's stored hidden list. On each tick change it
 * updates the series and rewrites that list, reloading it first so that entries from other legend
 * items are kept.
 */
using System.Linq;
using Avalonia.Media;
using CommunityToolkit.Mvvm.ComponentModel;
using Dlms.Client.DlmsObjectModels;
using Dlms.InteractionLevel.Extensions;
using LiveChartsCore;
using PrinoFen.Settings.ArchiveSettings;

namespace PrinoFen.ViewModels.Archives;

/// <summary>
/// Legend entry of one chart series. Unticking it hides the series, and the choice is kept in the
/// archive's settings.
/// </summary>
public partial class ArchiveChartUnit : ObservableObject
{
    private readonly ISeries _serie;
    private readonly SpodesObject _obj;
    private readonly ArchiveSettingsManager _settings;

    public ArchiveChartUnit(ISeries serie, SpodesObject obj, SolidColorBrush color, ArchiveSettingsManager settings)
    {
        _serie = serie;
        _obj = obj;
        _settings = settings;
        ChartSolidColor = color;
        Label = obj.GetDescription() ?? string.Empty;
        // Assigns the field, not the generated property, so OnIsCheckedChanged does not run and
        // nothing is saved during construction.
        _isChecked = !(settings.Load()?.HiddenCharts.Contains(obj) ?? false);
        _serie.IsVisible = _isChecked;
    }

    public SolidColorBrush ChartSolidColor { get; }

    public string Label { get; }

    [ObservableProperty] private bool _isChecked;

    partial void OnIsCheckedChanged(bool value)
    {
        _serie.IsVisible = value;

        var stored = _settings.Load() ?? new ArchiveSettingsDto();
        // Removing the object before optionally appending it keeps each series listed at most
        // once. For example, with hidden [A], unticking B gives [A, B], and then ticking A gives
        // [B].
        var hidden = stored.HiddenCharts.Where(item => item != _obj);
        stored.HiddenCharts = (value ? hidden : hidden.Append(_obj)).ToArray();
        _settings.Save(stored);
    }
}

using Avalonia.Controls.Primitives;
using Avalonia.Threading;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Messaging;
using Dlms.Client.DlmsObjectModels;
using Dlms.InteractionLevel.DriverSystem.Services.Models;
using PrinoFen.Assets;
using PrinoFen.Helpers;
using PrinoFen.Managers;
using PrinoFen.Managers.Services.NetworkParameters;
using PrinoFen.Settings.AppPreferences;
using PrinoFen.ViewModels.NetworkParameters.PowerGraph;
using PrinoFen.ViewModels.PassportInformation;
using System.Linq;
using System.Threading.Tasks;

namespace PrinoFen.ViewModels.NetworkParameters;

/// <summary>
/// Основной класс вкладки "Параметры сети" 
/// </summary>
public partial class NetworkParametersViewModel : PageModelBase
{
    /// <summary>
    /// Модель данных для таблицы мощностей
    /// </summary>
    public AllPowerGraphModels PowerGraphs { get; } = new();

    /// <summary>
    /// Модель данных для графика
    /// </summary>
    public NetworkStateChartViewModel Chart { get; } = new();

    /// <summary>
    /// Модель данных для таблицы
    /// </summary>
    public NetworkProfileTableModel Table { get; } = new();

    /// <summary>
    /// Класса опроса
    /// </summary>
    public NetworkParametersService Service { get; } = new();

    /// <summary>
    /// Флаг на цикличное обновление данных.
    /// </summary>
    [ObservableProperty] private bool _isCycleUpdate;

    /// <summary>
    /// Компактный режим отображения данных
    /// </summary>
    [ObservableProperty] private bool _isCompactMode;

    /// <summary>
    /// Применять коэффициенты трансформации при получения параметров сети
    /// </summary>
    [ObservableProperty] private bool _applyTransformationCoefficients;

    /// <summary>
    /// Активны ли коэффициенты трансформации
    /// </summary>
    [ObservableProperty] private bool _applyTransformationCoefficientsEnabled = true;

    /// <summary>
    /// Серийный номер
    /// </summary>
    [ObservableProperty] private string _serial = string.Empty;

    /// <summary>
    /// Метка времени
    /// </summary>
    [ObservableProperty] private string _timestamp = string.Empty;

    /// <summary>
    /// Тип прибора
    /// </summary>
    [ObservableProperty] private string _meterType = string.Empty;

    /// <summary>
    /// Подпись к серийному номеру
    /// </summary>
    [ObservableProperty] private string _serialTitle = string.Empty;

    /// <summary>
    /// Подпись к типу прибора
    /// </summary>
    [ObservableProperty] private string _meterTypeTitle = string.Empty;

    public NetworkParametersViewModel()
    {
        ExternalScrollBarVisibility = ScrollBarVisibility.Disabled;
        // The initial state comes from the meter manager, and later changes arrive by message, so
        // the checkbox tracks the current setting.
        ApplyTransformationRatiosByMeterChanged(MeterManager.Instance.ApplyTransformationCoefficientsEnabled);
        // The strong messenger keeps this view model alive until it is unregistered.
        StrongReferenceMessenger.Default.Register<ApplyTransformationRatiosByMeterChanged>(this,
            (r, msg) => { ApplyTransformationRatiosByMeterChanged(msg.ApplyTransformationRatiosByMeter); });
    }

    /// <summary>
    /// Правило блокировки активности коэффициентов трансформации (План-факт добавлять или нет)
    /// </summary>
    /// <param name="value">True - значит считывание проекта счетчика включено</param>
    private void ApplyTransformationRatiosByMeterChanged(bool value)
    {
        // While the meter's own ratio setting is on, the user option is disabled.
        ApplyTransformationCoefficientsEnabled = !value;
    }

    /// <summary>
    /// Обновление данных
    /// </summary>
    public async Task<bool> Update()
    {
        var meter = MeterManager.Instance;
        // Without a current meter there is nothing to poll, so no view state changes and any cycle
        // already running stops here.
        if (meter == null) return false;

        TransformationCoefficients? transformationCoefficients = null;

        // Ratios are read only when the user asked for them and the setting is not locked by the
        // meter; otherwise null is passed on.
        if (ApplyTransformationCoefficientsEnabled && ApplyTransformationCoefficients)
            transformationCoefficients = await Service.UpdateTransformationCoefficientsValue(meter);

        var profile = await Service.UpdateNetworkParametersValue(meter);
        if (profile != null)
        {
            // This must run before the table, chart and graphs are updated, since they all read
            // the adjusted profile.
            profile.ApplyTransformationCoefficients(transformationCoefficients);
            Table.Update(profile, IsCompactMode);
            Chart.Update(profile);
            PowerGraphs.Update(profile, IsCompactMode);
            Timestamp = profile.Timestamp.ToString() ?? string.Empty;
            // Missing passport data or a missing entry leaves these labels empty instead of null.
            Serial = profile.LastPassportInformation?.FirstOrDefault(x => x.SpodesObj == SpodesObject.MeterSerial)?.Value ?? string.Empty;
            MeterType = profile.LastPassportInformation?.FirstOrDefault(x => x.SpodesObj == SpodesObject.MeterType)?.Value ?? string.Empty;
            SerialTitle = profile.LastPassportInformation?.FirstOrDefault(x => x.SpodesObj == SpodesObject.MeterSerial)?.Title ?? string.Empty;
            MeterTypeTitle = profile.LastPassportInformation?.FirstOrDefault(x => x.SpodesObj == SpodesObject.MeterType)?.Title ?? string.Empty;
        }
        else
        {
            // A failed read turns off cycling, so a meter that stops answering is not polled
            // endlessly.
            IsCycleUpdate = false;
        }

        // Cycle updates chain themselves: each successful poll schedules the next one, so clearing
        // IsCycleUpdate ends the loop after the current pass.
        if (IsCycleUpdate)
            new Task(async () =>
            {
                // A 200 ms pause between polls keeps the meter from being queried back to back;
                // the next Update runs on the UI thread, which owns the bound models.
                await Task.Delay(200);
                await Dispatcher.UIThread.InvokeAsync(Update);
            }).Start();
        return profile != null;
    }
}

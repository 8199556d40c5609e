/*
 * Holds the state of a clock setup screen: it reads a meter's clock and time zone, shows them, and
 * writes them back in one of three modes through ClockSetupService on the current MeterManager.
 * Read fetches a ClockModel and passes it to Init. Write uses SelectedMode to choose between a
 * time write, a zone write, or a zone write followed by a time write. The zone is shown with the
 * opposite sign to the one the device uses, and -32768 marks "no zone". GetModel and
 * InitGroupModel carry the same settings in a GroupClockModel, keeping the screen's sign. A 500 ms
 * timer moves the picker to the PC clock while SyncTime is on.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using CommunityToolkit.Mvvm.ComponentModel;
using Dlms.Client.Types.Date;
using Dlms.DriverSystem;
using PrinoFen.Assets;
using PrinoFen.Managers;
using PrinoFen.Managers.Services.Configuration.Time;
using PrinoFen.ViewModels.Shared;
using Timer = System.Timers.Timer;

namespace PrinoFen.ViewModels.Configuration.Time;

public partial class ClockSetupViewModel : BaseWriteGroupOperationSettingsViewModel
{
    [ObservableProperty]
    private bool _isControlsVisible = true;

    [ObservableProperty]
    private SetClockModeComboboxItem _selectedMode;

    [ObservableProperty]
    private CustomDateTimePickerModel _timePickerModel = new();

    [ObservableProperty]
    private string _timezoneDescription = string.Empty;

    [ObservableProperty]
    private bool _timeZoneUsed = true;

    private readonly ClockSetupService _service = new();
    /// <summary>
    /// Device value meaning "no time zone". Init and InitGroupModel turn it into TimeZoneUsed =
    /// false, and Write sends it when TimeZoneUsed is false.
    /// </summary>
    const int _timeZoneNotUsed = -32768;

    private int _timeZoneIntValue;
    public int TimeZoneIntValue
    {
        get => _timeZoneIntValue;
        set
        {
            SetProperty(ref _timeZoneIntValue, value);
            // Runs on every assignment, even when the value is unchanged, so the description
            // always matches the current minutes.
            UpdateTimeZoneDescription();
        }
    }

    [ObservableProperty]
    private DateTime _meterTime;

    public List<SetClockModeComboboxItem> Modes { get; } =
    [
        new SetClockModeComboboxItem(SetClockModes.Time),
        new SetClockModeComboboxItem(SetClockModes.TimeAndTimezone),
        new SetClockModeComboboxItem(SetClockModes.Timezone),
    ];

    [ObservableProperty]
    private string _timeDelta;

    [ObservableProperty]
    private int _offsetValue;

    [ObservableProperty]
    private int _timeOffset;

    /// <summary>
    /// The timer starts in the constructor and keeps running; a tick does work only while SyncTime
    /// has attached OnTimerOnTick.
    /// </summary>
    readonly Timer _timer = new(500);
    public ClockSetupViewModel()
    {
        SelectedMode = Modes.First();
        _timer.Start();
        _timeDelta = string.Empty;
    }

    private bool _syncTime;
    public bool SyncTime
    {
        get => _syncTime;
        set
        {
            // Returning when the value is unchanged keeps the handler from being attached twice
            // when SyncTime is set to true repeatedly.
            if (!SetProperty(ref _syncTime, value))
                return;
            if (value)
            {
                _timer.Elapsed += OnTimerOnTick;
            }
            else
            {
                _timer.Elapsed -= OnTimerOnTick;
            }
        }
    }

    private void OnTimerOnTick(object? sender, System.Timers.ElapsedEventArgs e)
    {
        // TimeOffset is in hours. For example, TimeOffset 2 at 10:00 local time moves the picker
        // to 12:00.
        TimePickerModel.SetDate(DateTime.Now.AddHours(TimeOffset));
    }

    public override void SetDriver(RenrilioDriver driver)
    {
        if (driver == _driver)
            return;

        Driver = driver;
    }

    void UpdateTimeZoneDescription()
    {
        // Matches on the base offset in whole minutes, so daylight saving is ignored. For example,
        // 60 lists every zone whose standard offset is UTC+1.
        var timezoneInfos = TimeZoneInfo.GetSystemTimeZones()
            .Where(d => (int)d.BaseUtcOffset.TotalMinutes == TimeZoneIntValue)
            .ToList();

        if (timezoneInfos.Count == 0)
        {
            TimezoneDescription = StringResources.TimeZoneNotFound;
            return;
        }

        TimezoneDescription = string.Join(",\n", timezoneInfos.Select(d => d.DisplayName).ToArray());
    }

    public async Task Read()
    {
        var meterManager = MeterManager.Instance;
        if (meterManager is null)
            return;

        var clockFromDevice = await _service.UpdateClock(meterManager);
        if (clockFromDevice is null)
            return;
        Init(clockFromDevice);
    }

    public async Task<bool> SoftShift()
    {
        var meterManager = MeterManager.Instance;
        if (meterManager is null)
            return false;

        return await _service.SoftShift((short)OffsetValue, meterManager);
    }

    public async Task<bool> Write()
    {
        var meterManager = MeterManager.Instance;
        if (meterManager is null) return false;

        switch (SelectedMode.Mode)
        {
            case SetClockModes.Time:
                // With SyncTime on, the time is taken at the moment of writing rather than from
                // the picker's last tick.
                return await _service.WriteTimeHard
                (
                    new DlmsDateTime(SyncTime ? DateTime.Now.AddHours(TimeOffset) : TimePickerModel.GetDateTime()),
                    meterManager
                );
            case SetClockModes.Timezone:
                return await _service.WriteTimezone
                (
                    TimeZoneUsed ? -TimeZoneIntValue : _timeZoneNotUsed,
                    meterManager
                );
            case SetClockModes.TimeAndTimezone:
                // The zone goes first; if that write fails, the time is not written.
                if (!await _service.WriteTimezone
                (
                    TimeZoneUsed ? -TimeZoneIntValue : _timeZoneNotUsed,
                    meterManager
                ))
                    return false;

                return await _service.WriteTimeHard
                (
                    new DlmsDateTime(SyncTime ? DateTime.Now.AddHours(TimeOffset) : TimePickerModel.GetDateTime()),
                    meterManager
                );
        }

        // Reached only when SelectedMode.Mode is none of the three handled modes.
        return false;
    }

    public void Init(ClockModel clockFromDevice)
    {
        // Turning sync off stops the timer from overwriting the device time placed in the picker
        // below.
        SyncTime = false;
        if (clockFromDevice.TimeZone is not null)
        {
            if (clockFromDevice.TimeZone == _timeZoneNotUsed)
            {
                TimeZoneUsed = false;
                TimeZoneIntValue = 0;
            }
            else
            {
                TimeZoneUsed = true;
                TimeZoneIntValue = -clockFromDevice.TimeZone!.Value;
            }
        }
        else
        {
            // With no zone from the device, TimeZoneUsed keeps its previous value.
            TimeZoneIntValue = 0;
        }
        TimePickerModel.SetDate(clockFromDevice.Time.ToSystemDateTime());
        MeterTime = clockFromDevice.Time.ToSystemDateTime();

        // Positive when the meter is behind the PC. 42.6 s gives "43" plus the seconds text. A gap
        // of 1 day 2 hours gives "1 2:0:0" with unpadded fields, and the parts are negative when
        // the meter is ahead.
        var difference = DateTime.Now - clockFromDevice.Time.ToSystemDateTime();
        if (Math.Abs(difference.TotalSeconds) <= 300)
            TimeDelta = $"{Math.Round(difference.TotalSeconds, 0)} {StringResources.Seconds}";
        else 
            TimeDelta = $"{difference.Days} {difference.Hours}:{difference.Minutes}:{difference.Seconds}";
    }

    public GroupClockModel GetModel()
    {
        var timeOffset = TimeOffset;
        // An unused zone is stored as null, not -32768; InitGroupModel accepts both.
        var timeZone = !TimeZoneUsed ? (int?)null : TimeZoneIntValue;

        return new GroupClockModel(timeOffset, timeZone, SelectedMode.Mode);
    }

    public void InitGroupModel(GroupClockModel groupClock)
    {
        // Group settings always sync to the PC clock shifted by TimeOffset.
        SyncTime = true;
        if (groupClock is null)
        {
            TimeZoneUsed = false;
            TimeZoneIntValue = 0;
            // A null group resets OffsetValue but leaves TimeOffset and SelectedMode as they were.
            OffsetValue = 0;
            return;
        }

        if (groupClock.TimeZone is not null)
        {
            if (groupClock.TimeZone == _timeZoneNotUsed)
            {
                TimeZoneUsed = false;
                TimeZoneIntValue = 0;
            }
            else
            {
                // GetModel keeps the UI sign, so the value is taken as it is.
                TimeZoneUsed = true;
                TimeZoneIntValue = groupClock.TimeZone!.Value;
            }
        }
        else
        {
            // GetModel gives null when no zone is used.
            TimeZoneUsed = false;
            TimeZoneIntValue = 0;
        }
        // First throws if the stored mode is not in Modes.
        SelectedMode = Modes.First(mode => mode.Mode == groupClock.Mode);
        TimeOffset = groupClock.TimeOffset;
    }
}

public record SetClockModeComboboxItem(SetClockModes Mode, string Title)
{
    public SetClockModeComboboxItem(SetClockModes mode) : this(mode, GetTitle(mode))
    {
    }

    /// <summary>
    /// A mode without a case gets an empty title.
    /// </summary>
    public static string GetTitle(SetClockModes mode) => mode switch
    {
        SetClockModes.Time => StringResources.SetClockModesTime,
        SetClockModes.TimeAndTimezone => StringResources.SetClockModesTimeAndTimezone,
        SetClockModes.Timezone => StringResources.SetClockModesTimezone,
        _ => string.Empty
    };
}

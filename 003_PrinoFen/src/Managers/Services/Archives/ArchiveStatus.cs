using System;
using Dlms.InteractionLevel.Extensions;
using PrinoFen.Assets;

namespace PrinoFen.Managers.Services.Archives;

/// <summary>
/// Bits of the status byte stored with each archive record. Clock error, wrong data, summer time,
/// time changed and power off sit where the DLMS AMR profile status puts clock invalid, data not
/// valid, daylight saving, clock adjusted and power down; the other three take the remaining bits.
/// </summary>
[Flags]
public enum ArchiveStatus : byte
{
    Ok = 0,
    [LocalizedDescription(nameof(StringResources.ArchiveStatusNoEmptyRecord), typeof(StringResources))]
    NoEmptyRecord = 0x01,
    [LocalizedDescription(nameof(StringResources.ArchiveStatusClockError), typeof(StringResources))]
    ClockError = 0x02,
    [LocalizedDescription(nameof(StringResources.ArchiveStatusWrongData), typeof(StringResources))]
    WrongData = 0x04,
    [LocalizedDescription(nameof(StringResources.ArchiveStatusSummerTime), typeof(StringResources))]
    SummerTime = 0x08,
    [LocalizedDescription(nameof(StringResources.ArchiveStatusProfileClear), typeof(StringResources))]
    ProfileClear = 0x10,
    [LocalizedDescription(nameof(StringResources.ArchiveStatusTimeChanged), typeof(StringResources))]
    TimeChanged = 0x20,
    [LocalizedDescription(nameof(StringResources.ArchiveStatusServeralEnergyAdd), typeof(StringResources))]
    ServeralEnergyAdd = 0x40,
    [LocalizedDescription(nameof(StringResources.ArchiveStatusPowerOff), typeof(StringResources))]
    PowerOff = 0x80,
}

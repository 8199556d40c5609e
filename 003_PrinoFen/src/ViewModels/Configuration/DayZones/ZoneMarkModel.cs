/*
 * Represents one mark in a day-zone schedule: a time plus a zone type picked from two localized
 * labels, high or low. The UI selects the label string, and GetTariff turns that label back into a
 * tariff number through the static label-to-type map.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Messaging;
using PrinoFen.Assets;
using PrinoFen.Managers;
using System;
using System.Collections.Generic;
using System.Linq;

namespace PrinoFen.ViewModels.Configuration.DayZones;

public partial class ZoneMarkModel : ObservableObject
{
    public ZoneMarkModel(TimeSpan time, int zone)
    {
        Time = time;

        // Only zone 1 maps to High; any other number, such as 0 or 2, maps to Low.
        if (zone == 1)
            SelectedValue = ZoneTypeDescription.First(val => val.Value == ZoneType.High).Key;
        else
            SelectedValue = ZoneTypeDescription.First(val => val.Value == ZoneType.Low).Key;
    }

    public ZoneMarkModel()
    {
    }

    [ObservableProperty]
    private string _selectedValue = ZoneTypeDescription.Keys.First();
    [ObservableProperty]
    private TimeSpan _time = new TimeSpan(0, 0, 0);

    public string[] AllOptions { get; } = ZoneTypeDescription.Keys.ToArray();

    private static readonly Dictionary<string, ZoneType> ZoneTypeDescription = new()
    {
        { StringResources.ZoneTypeHigh,  ZoneType.High},
        { StringResources.ZoneTypeLow, ZoneType.Low }
    };

    public ushort GetTariff()
    {
        // A null or unknown label falls back to tariff 1, the same as High. So a mark built with
        // zone 1 gives 1, and one built with zone 2 gives 2.
        if(SelectedValue is null || !ZoneTypeDescription.ContainsKey(SelectedValue))
            return 1;

        if(ZoneTypeDescription[SelectedValue] is ZoneType.High)
            return 1;

        return 2;
    }
}

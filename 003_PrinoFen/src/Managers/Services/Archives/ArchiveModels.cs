/*
 * Holds archive records read from a meter and adjusts their values in place. An ArchiveModel owns
 * a list of ArchiveItems, and each item is a timestamp with profile elements and an optional
 * status. ApplyScalers and ApplyTransformationCoefficients walk every element of every item and
 * change its value according to its unit.
 */
using System.Collections.Generic;

namespace PrinoFen.Managers.Services.Archives;

using System;
using Dlms.Client.DlmsObjectModels;
using Dlms.InteractionLevel.DataTypes;
using Dlms.DriverSystem;
using Dlms.InteractionLevel.DriverSystem.Services.Models;
using PrinoFen.Managers.Services.NetworkParameters;
using PrinoFen.Settings.AppPreferences;
using PrinoFen.ViewModels.PassportInformation;

public class ArchiveItem
{
    public DateTime Timestamp { get; set; }
    
    public List<ProfileElement> ProfileElements { get; set; } = new();

    public ArchiveStatus? Status { get; set; }
}

public class ArchiveModel
{
    public List<InformationListItem>? PassportInformation { get; set; }

    public void ApplyScalers(UnitSettingsDto settings)
    {
        foreach (var item in ArchiveItems)
            foreach (var element in item.ProfileElements)
            {
                // Skips null elements and elements without a value, so a sparse row does not stop
                // the pass.
                if (element?.Value is null) continue;
                var scaler = settings[element.Value.Unit];
                
                // A unit with no configured scaler keeps its current AdditionalScaler. Because the
                // scaler is assigned rather than multiplied in, repeated calls do not accumulate.
                if (scaler != null)
                    element.Value.AdditionalScaler = scaler.Value;
            }
    }

    public void ApplyTransformationCoefficients(TransformationCoefficients? coefficients)
    {
        if (coefficients is null) return;

        foreach (var item in ArchiveItems)
            foreach (var element in item.ProfileElements)
            {
                if (element?.Value is null) continue;
                var coefficient = coefficients[element.Value.Unit];

                if (coefficient is not null)
                    element.Value *= coefficient;
            }
    }
    
    public List<ArchiveItem> ArchiveItems { get; set; } = new();
    public ArchiveSettings UIOptions { get; internal set; }
}

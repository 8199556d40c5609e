/*
 * Finds the first element for the given object and returns its double value, or null when there is
 * no element or no value.
 */
using System.Collections.Generic;
using System.Linq;
using Dlms.Client.DlmsObjectModels;
using PrinoFen.Managers.Services.NetworkParameters;

namespace PrinoFen.Helpers;

public static class ProfileElementHelper
{
    public static double? GetDoubleValue(this List<ProfileElement> elements, SpodesObject spodesObject)
    {
        return elements.FirstOrDefault(d => d.SpodesObject == spodesObject)?.Value?.DoubleValue;
    }
}

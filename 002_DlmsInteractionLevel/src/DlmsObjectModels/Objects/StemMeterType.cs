/*
 * Produces a meter type string by reading a main meter-type object and, when present, a region
 * object. The text gets a region marker for KZ meters. UpdateValue must succeed before Value holds
 * anything. Until then GetValueString returns "-".
 */
using Dlms.Client.DlmsObjectModels;
using Dlms.InteractionLevel.DlmsObjectModels.Enums;
using System.ComponentModel;

namespace Dlms.InteractionLevel.DlmsObjectModels.Objects;

public class StemMeterType : DlmsObject, ISingleValueObject
{
    [Browsable(false)]
    public override string Obis { get; set; }

    public override SpodesObject SpodesObject { get; set; }

    public string? Value { get; set; }
    public override Client.Apdu.ObjectType ObjectType => Client.Apdu.ObjectType.Data;

    /// <summary>
    /// Fixed source objects for the type string and the region; they are looked up anew on each
    /// update.
    /// </summary>
    private SpodesObject _mainMeterTypeObject = SpodesObject.MainMeterType;
    private SpodesObject _regionMeterTypeObject = SpodesObject.Region;

    public StemMeterType(string obis, SpodesObject spodesObject)
    {
        Obis = obis;
        SpodesObject = spodesObject;
    }

    public string GetValueString()
    {
        return this.Value ?? "-";
    }

    /// <summary>
    /// Returns false if the main object is missing or any read fails. A missing region object is
    /// not an error: the main value is then used unchanged.
    /// </summary>
    public async Task<bool> UpdateValue(DlmsManager dlmsManager)
    {
        var mainMeterTypeObj = dlmsManager.Objects.GetObject<DlmsData<string>>(_mainMeterTypeObject);
        var regionMeterTypeObj = dlmsManager.Objects.GetObject<DlmsData<MeterRegion>>(_regionMeterTypeObject);
        if (mainMeterTypeObj == null)
        {
            return false;
        }

        if (!await mainMeterTypeObj.UpdateValue(dlmsManager))
        {
            return false;
        }

        if (regionMeterTypeObj == null)
        {
            Value = mainMeterTypeObj.GetValueString();
            return true;
        }

        if (!await regionMeterTypeObj.UpdateValue(dlmsManager))
        {
            return false;
        }

        // Every "." gains a "KZ" prefix, e.g. "A.B" becomes "AKZ.B".
        if (regionMeterTypeObj.Value!.Value == MeterRegion.KZ)
        {
            Value = mainMeterTypeObj.GetValueString().Replace(".", "KZ.");
        }
        else
        {
            Value = mainMeterTypeObj.GetValueString();
        }
        return true;
    }
}

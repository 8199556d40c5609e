/*
 * Base reader that fetches one archive profile from a connected meter and turns its captured rows
 * into ArchiveItems. A subclass fixes the profile object in its constructor and supplies the
 * driver's ArchiveSettings for that archive. UpdateArchive reads the profile for a time range,
 * then Parse maps each row using the objects listed in those settings. Progress and errors go out
 * through StatusPanelHelper.
 */
using Dlms.Client.DlmsObjectModels;
using Dlms.Client.Types.Date;
using Dlms.DriverSystem;
using ArchiveSettings = Dlms.DriverSystem.ArchiveSettings;
using Dlms.InteractionLevel.DataTypes;
using Dlms.InteractionLevel.Extensions;
using PrinoFen.Helpers;
using PrinoFen.Managers.Services.NetworkParameters;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using PrinoFen.Assets;
using Dlms.InteractionLevel.DlmsObjectModels.Objects;
using Dlms.InteractionLevel.DlmsObjectModels.Types;

namespace PrinoFen.Managers.Services.Archives;

public abstract class ArchivesService : TransformationCoefficientsService
{
    /// <summary>
    /// Returns the driver's settings for this archive kind. Items lists the objects Parse reads
    /// from each row, and ScalerPatch can override the scaler and unit per object.
    /// </summary>
    protected abstract ArchiveSettings? GetUiSettings(MeterManager instance);

    public string Title { get;  }
    public SpodesObject EventProfileObject { get; }

    public ArchivesService(SpodesObject eventProfileObject)
    {
        // Title is the profile object's description text, taken once at construction.
        Title = eventProfileObject.GetDescription();
        EventProfileObject = eventProfileObject;
    }

    /// <summary>
    /// Builds one item from a captured row. Clock sets Timestamp, LoadProfileStatus sets Status,
    /// and every other listed object becomes a ProfileElement carrying the driver's accuracy for
    /// it. A null object list gives an empty item.
    /// </summary>
    private ArchiveItem? Parse(
        MeterManager instance,
        Dictionary<DlmsCaptureObjectStructure, object> values,
        SpodesObject[]? objects)
    {
        var uiSettings = GetUiSettings(instance);
        var accuracy = instance?.Manager?.CurrentDriver?.UIModels;
        var item = new ArchiveItem();
        if (objects != null)
        {
            foreach (var spodesObject in objects)
            {
                if (spodesObject == SpodesObject.Clock)
                {
                    // A missing clock value leaves Timestamp unset.
                    var value = values.GetValue<DlmsDateTime>(instance!.Manager!, spodesObject);
                    if (value != null)
                    {
                        item.Timestamp = value.ToSystemDateTime();
                    }
                }
                else if (spodesObject == SpodesObject.LoadProfileStatus)
                {
                    var value = values.GetValue<byte>(instance!.Manager!, spodesObject);
                    // The raw status byte is cast straight to the flags enum, so bits become
                    // ArchiveStatus members.
                    item.Status = (ArchiveStatus)value;
                }
                else
                {
                    var value = values.GetValue<ScalableValue?>(instance!.Manager!, spodesObject);
                    if (value != null)
                    {
                        // When the settings patch this object, both the scaler and the unit of the
                        // read value are replaced before the element is built.
                        if (uiSettings?.ScalerPatch != null)
                        {
                            if (uiSettings.ScalerPatch.ContainsKey(spodesObject))
                            {
                                value.Scaler = uiSettings.ScalerPatch[spodesObject].Scaler;
                                value.Unit = uiSettings.ScalerPatch[spodesObject].Unit;
                            }
                        }
                    }

                    // An element is added even when the value is null, so every listed object
                    // appears in the item.
                    var param = new ProfileElement(spodesObject, value, accuracy!.GetAccuracy(spodesObject));

                    item.ProfileElements.Add(param);
                }
            }
        }

        return item;
    }

    public virtual async Task<ArchiveModel?>
        UpdateArchive(MeterManager instance, DateTime? startTime, DateTime? endTime)
    {
        StatusPanelHelper.Send(StringResources.ReadBegin);
        var model = new ArchiveModel()
        {
            PassportInformation = instance.LastPassportInformation
        };
        try
        {
            // Looks up the profile by the object this service was built with. Null means the
            // meter's object list lacks it, and the read ends as unsupported.
            var currentValuesProfile = instance.Manager!.Objects.GetObject<ProfileWithScaler>(EventProfileObject);

            if (currentValuesProfile == null)
            {
                StatusPanelHelper.Send(StringResources.UnsupportedError);
                return null;
            }

            // The start and end times pass straight to the profile read, where null bounds go
            // through unchanged.
            var result = await currentValuesProfile.UpdateValue(instance.Manager, startTime, endTime);

            if (result.IsOk && currentValuesProfile?.Result != null)
            {
                foreach (var upr in currentValuesProfile.Result)
                {
                    if (upr != null)
                    {
                        // Settings are re-read for each non-null row, and that row is parsed with
                        // their Items.
                        model.UIOptions = GetUiSettings(instance);
                        model.ArchiveItems.Add(Parse(instance, upr, model.UIOptions!.Items));
                    }
                }

                StatusPanelHelper.Send(StringResources.ReadFinish);
            }
            else
            {
                StatusPanelHelper.Send(StringResources.ReadError);
            }

            // The model is returned even after a failed read, possibly with no items. Only an
            // unsupported profile or an exception gives null.
            return model;
        }
        catch
        {
            // Any exception is swallowed and reported only as a read error.
            StatusPanelHelper.Send(StringResources.ReadError);
        }

        return null;
    }
}

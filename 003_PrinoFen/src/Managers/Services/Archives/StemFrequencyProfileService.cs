/*
 * Reads the indexed frequency profile, whose records are timestamp and value pairs rather than
 * scaled capture rows, so it replaces the base read path. Each record becomes an ArchiveItem
 * holding one Frequency element. The settings are taken once per read. Status messages and null
 * results follow the same pattern as the base reader.
 */
using Dlms.Client.DlmsObjectModels;
using Dlms.DriverSystem;
using ArchiveSettings = Dlms.DriverSystem.ArchiveSettings;
using Dlms.InteractionLevel.DlmsObjectModels;
using Dlms.InteractionLevel.DlmsObjectModels.Objects;
using Dlms.InteractionLevel.Extensions;
using PrinoFen.Helpers;
using PrinoFen.Managers.Services.NetworkParameters;
using System;
using System.Threading.Tasks;
using Dlms.InteractionLevel.DlmsObjectModels.FrequencyProfile;
using PrinoFen.Assets;

namespace PrinoFen.Managers.Services.Archives;

public class StemFrequencyProfileService : ArchivesService
{
    public StemFrequencyProfileService()
        : base(SpodesObject.VirtualStemFrequencyProfileWithIndex)
    {
    }

    protected override ArchiveSettings? GetUiSettings(MeterManager instance)
    {
        return instance?.Manager?.CurrentDriver?.UIModels?.ArchivesSettings?.StemFrequencyProfile;
    }

    /// <summary>
    /// The base entry point reads with a try count of 1.
    /// </summary>
    public override async Task<ArchiveModel?>
        UpdateArchive(MeterManager instance, DateTime? startTime, DateTime? endTime)
    {
        return await UpdateArchive(instance, startTime, endTime, 1);
    }

    /// <summary>
    /// Lets callers pass the try count, which goes straight to the profile read.
    /// </summary>
    public async Task<ArchiveModel?>
        UpdateArchive(MeterManager instance, DateTime? startTime, DateTime? endTime, int tryCount)
    {
        StatusPanelHelper.Send(StringResources.ReadBegin);
        var model = new ArchiveModel()
        {
            PassportInformation = instance.LastPassportInformation
        };
        try
        {
            // Looks up the profile by its own indexed type. Null means the meter lacks it, and the
            // read ends as unsupported.
            var currentValuesProfile =
                instance.Manager!.Objects.GetObject<StemFrequencyProfileWithIndex>(EventProfileObject);

            if (currentValuesProfile == null)
            {
                StatusPanelHelper.Send(StringResources.UnsupportedError);
                return null;
            }

            var result = await currentValuesProfile.UpdateValue(instance.Manager, startTime, endTime, tryCount);

            var stemFrequencyProfileWithIndex = currentValuesProfile?.Result;
            if (result.IsOk && stemFrequencyProfileWithIndex != null)
            {
                // The settings are stored once for the whole read; no per-record Parse step is
                // involved.
                model.UIOptions = GetUiSettings(instance);
                foreach (var item in stemFrequencyProfileWithIndex)
                {
                    if (item != null)
                    {
                        // Each non-null record becomes an item with its own timestamp and a single
                        // Frequency element, with accuracy argument 6 and no scaler patching.
                        model.ArchiveItems.Add(new ArchiveItem()
                        {
                            Timestamp = item.TimeStamp,
                            ProfileElements = new()
                            {
                                new ProfileElement(SpodesObject.Frequency, item.Value, 6)
                            }
                        });
                    }
                }

                StatusPanelHelper.Send(StringResources.ReadFinish);
            }
            else
            {
                StatusPanelHelper.Send(StringResources.ReadError);
            }

            // A failed read still returns the model, possibly empty. Null comes only from an
            // unsupported profile or an exception.
            return model;
        }
        catch
        {
            // Exceptions are swallowed and reported only as a read error.
            StatusPanelHelper.Send(StringResources.ReadError);
        }

        return null;
    }
}

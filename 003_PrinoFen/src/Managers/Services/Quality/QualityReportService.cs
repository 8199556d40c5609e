/*
 * Reads power-quality data from a meter over DLMS and shapes it for a quality report. Each public
 * method fetches one dataset: day and week profile indexes together with passport fields and
 * transformation coefficients, three event profiles, a frequency archive, one profile record, or
 * PQP records. Most reads post begin, finish or error messages through StatusPanelHelper and
 * return null on failure, so callers must check for null. The needReconnect flag becomes the value
 * 3 instead of 1, passed to the reconnect-aware reads. The three helper service fields are created
 * once per instance and shared by all calls.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Dlms.Client.DlmsObjectModels;
using Dlms.Client.Types.Date;
using Dlms.InteractionLevel.DataTypes;
using Dlms.InteractionLevel.DlmsObjectModels.Objects;
using Dlms.InteractionLevel.DlmsObjectModels.Types;
using Dlms.InteractionLevel.DriverSystem.Services.Models;
using Dlms.InteractionLevel.Extensions;
using PrinoFen.Assets;
using PrinoFen.Helpers;
using PrinoFen.Managers.Services.Archives;
using PrinoFen.Managers.Services.EventProfiles;
using PrinoFen.Managers.Services.Quality;
using PrinoFen.Settings.AppPreferences;
using PrinoFen.ViewModels.Quality.QualityReport.Models;

namespace PrinoFen.Managers.Services.Quality;

public class QualityReportService
{
    private EventProfilesService _eventProfileService = new EventProfilesService();
    private StemFrequencyProfileService _stemFrequencyProfileService = new StemFrequencyProfileService();
    private TransformationCoefficientsService _transformationCoefficientsService = new TransformationCoefficientsService();

    /// <summary>
    /// Casts the profile result to rows of capture-object values and turns each row's Clock value
    /// into a MaceIndex tagged with the given period. Rows without a clock date are skipped, and a
    /// null result gives an empty list.
    /// </summary>
    private List<MaceIndex> ParseIndex(MeterManager instance, ProfileWithScaler profile, MaceProfilePeriod period)
    {
        List<MaceIndex> indexes = new List<MaceIndex>();
        var items = (List<Dictionary<DlmsCaptureObjectStructure, object>>)profile.Result;
        if (items != null)
            foreach (Dictionary<DlmsCaptureObjectStructure, object> item in items)
            {
                var date = item.GetValue<DlmsDateTime>(instance.Manager, SpodesObject.Clock);
                if (date != null) indexes.Add(new MaceIndex(date.ToSystemDateTime(), period));
            }

        return indexes;
    }

    /// <summary>
    /// Reads day indexes first and then week indexes, so in the combined list all day entries come
    /// before all week entries. A failed read of either profile, or of the coefficients, discards
    /// everything and returns null.
    /// </summary>
    public async Task<ReportBaseResponse?> UpdateIndex(MeterManager instance, bool needReconnect)
    {
        var dayIndexes = await UpdateIndex(instance, SpodesObject.VirtualDayMaceProfileWithScaler, MaceProfilePeriod.Day,
            needReconnect);
        if (dayIndexes == null) return null;

        var weekIndexes = await UpdateIndex(instance, SpodesObject.VirtualWeekMaceProfileWithScaler, MaceProfilePeriod.Week,
            needReconnect);
        if (weekIndexes == null) return null;
        var combinedIndexes = new List<MaceIndex>();
        combinedIndexes.AddRange(dayIndexes);
        combinedIndexes.AddRange(weekIndexes);

        // Serial and type come from passport data already cached on the instance, with no meter
        // read. If either is absent it stays null and does not abort the report.
        var serial = instance?.LastPassportInformation?.FirstOrDefault(passportField =>
            passportField.SpodesObj == SpodesObject.MeterSerial)?.Value;
        var meterType =
            instance?.LastPassportInformation?.FirstOrDefault(passportField =>
                passportField.SpodesObj == SpodesObject.MeterType)?.Value;

        var coefficients = await _transformationCoefficientsService.UpdateTransformationCoefficientsValue(instance);
        if (coefficients == null) return null;

        return new ReportBaseResponse(combinedIndexes, serial, meterType, coefficients.AmperageTransformationCoefficient,
            coefficients.VoltageTransformationCoefficient);
    }

    /// <summary>
    /// Uses the same cached passport lookup as UpdateIndex. It returns null when the instance, its
    /// passport list or the serial field is missing.
    /// </summary>
    public string GetLastSerial(MeterManager instance)
    {
        if (instance is null) return null;
        var items = instance.LastPassportInformation;
        if (items is null) return null;
        return items.FirstOrDefault(passportField => passportField.SpodesObj == SpodesObject.MeterSerial)?.Value;
    }

    /// <summary>
    /// The three event profiles are read one after another, and the first failure returns null
    /// before the later ones are read. The read order is on/off, network quality, voltage, while
    /// the constructor takes them as voltage, network quality, on/off.
    /// </summary>
    public async Task<QualityReportProfiles> GetQualityReportProfiles(MeterManager instance,
        ScalableValue voltageCoeff, bool needReconnect)
    {
        var onOffResponse = await _eventProfileService.UpdateProfilesWithRecconenct(instance,
            new[] { SpodesObject.OnOffEventProfile }, needReconnect ? 3 : 1);
        if (onOffResponse == null) return null;

        var networkQualityResponse = await _eventProfileService.UpdateProfilesWithRecconenct(instance,
            new[] { SpodesObject.NetworkQualityEventProfile }, needReconnect ? 3 : 1);
        if (networkQualityResponse == null) return null;

        var intervalResponse = await _eventProfileService.UpdateProfilesWithRecconenct(instance,
            new[] { SpodesObject.VoltageEventProfile }, needReconnect ? 3 : 1);
        if (intervalResponse == null) return null;

        return new QualityReportProfiles(intervalResponse.Values, networkQualityResponse.Values, onOffResponse.Values,
            voltageCoeff);
    }

    /// <summary>
    /// Widens the record's time window by 10 seconds on each side so that boundary samples are
    /// included.
    /// </summary>
    public async Task<List<DateModel>> GetFrequncyProfile(MaceIndex index, MeterManager instance, bool needReconnect)
    {
        var archiveModel = await _stemFrequencyProfileService.UpdateArchive(instance, index.StartTime.AddSeconds(-10),
            index.EndTime.AddSeconds(10), needReconnect ? 3 : 1);
        if (archiveModel == null) return null;

        List<DateModel> dates = new List<DateModel>();
        // Each archive item becomes its frequency minus 50, so a reading of 50.02 yields about
        // 0.02. First throws InvalidOperationException if an item has no Frequency element.
        foreach (ArchiveItem archiveItem in archiveModel.ArchiveItems)
            dates.Add(new DateModel(archiveItem.Timestamp,
                archiveItem.ProfileElements.First(unit => unit.SpodesObject == SpodesObject.Frequency).Value
                    .DoubleValue - 50));

        return dates;
    }

    /// <summary>
    /// Chooses the virtual day profile for Day indexes and the virtual week profile for anything
    /// else. It returns null with UnsupportedError if the meter does not expose that profile.
    /// </summary>
    public async Task<MaceProfile?> GetMace(MaceIndex index, MeterManager instance, bool needReconnect)
    {
        StatusPanelHelper.Send(StringResources.ReadBegin);
        ProfileWithScaler maceProfile = instance.Manager.Objects.GetObject<ProfileWithScaler>(
            index.MaceType == MaceProfilePeriod.Day
                ? SpodesObject.VirtualDayMaceProfileWithScaler
                : SpodesObject.VirtualWeekMaceProfileWithScaler);
        if (maceProfile == null)
        {
            StatusPanelHelper.Send(StringResources.UnsupportedError);
            return null;
        }

        // Reads a window of ten minutes either side of the index end time, passing 20160 for week
        // records and 2880 for day records.
        var finalResult = await maceProfile.UpdateValueWithReconnect(instance.Manager,
            index.EndTime.AddMinutes(-10), index.EndTime.AddMinutes(10),
            index.MaceType == MaceProfilePeriod.Week ? 20160 : 2880, needReconnect ? 3 : 1);
        if (finalResult.IsOk)
        {
            StatusPanelHelper.Send(StringResources.ReadFinish);
            return MaceProfile.Parse(instance, (List<Dictionary<DlmsCaptureObjectStructure, object>>)maceProfile.Result,
                index.MaceType);
        }

        StatusPanelHelper.Send(StringResources.ReadError);
        return null;
    }

    /// <summary>
    /// Changes the scalable values in place, so the caller's rows carry the new scalers afterwards.
    /// Null values are skipped, and a unit with no configured scaler keeps its current
    /// AdditionalScaler.
    /// </summary>
    public void ApplyScalers(List<Dictionary<DlmsCaptureObjectStructure, object>> allElements,
        UnitSettingsDto settings)
    {
        foreach (Dictionary<DlmsCaptureObjectStructure, object> element in allElements)
        {
            foreach (KeyValuePair<DlmsCaptureObjectStructure, object> pair in element)
            {
                if (pair.Value == null) continue;
                if (pair.Value is ScalableValue scaableValue)
                {
                    var scaler = settings[scaableValue.Unit];
                    if (scaler != null) scaableValue.AdditionalScaler = scaler.Value;
                }
            }
        }
    }

    /// <summary>
    /// Reads the PQP profile over the index window widened by 10 seconds on each side, with 120 as
    /// the fixed fourth argument.
    /// </summary>
    public async Task<List<PqpProfileRecord>?> GetPqp(MaceIndex index, MeterManager instance, bool needReconnect)
    {
        StatusPanelHelper.Send(StringResources.ReadBegin);
        ProfileWithScaler pqpFrofile = instance.Manager.Objects.GetObject<ProfileWithScaler>(SpodesObject.VirtualPqpProfileWithScaler);
        if (pqpFrofile == null)
        {
            StatusPanelHelper.Send(StringResources.UnsupportedError);
            return null;
        }

        var response = await pqpFrofile.UpdateValueWithReconnect(instance.Manager, index.StartTime.AddSeconds(-10),
            index.EndTime.AddSeconds(10), 120, needReconnect ? 3 : 1);
        // The milli scalers for power and energy are applied before parsing, so
        // PqpProfileRecord.Parse sees values that are already adjusted. A failed read or a null
        // result returns null without a ReadError message.
        if (response.IsOk && pqpFrofile.Result != null)
        {
            ApplyScalers((List<Dictionary<DlmsCaptureObjectStructure, object>>)pqpFrofile.Result,
                new UnitSettingsDto { Power = AdditionalScaler.Milli, Energy = AdditionalScaler.Milli });
            StatusPanelHelper.Send(StringResources.ReadFinish);
            return PqpProfileRecord.Parse(instance,
                (List<Dictionary<DlmsCaptureObjectStructure, object>>)pqpFrofile.Result, index.MaceType);
        }

        return null;
    }

    /// <summary>
    /// Works in two stages. First it refreshes attribute 7 of the underlying profile generic, the
    /// entries-in-use count in DLMS. Then it reads the virtual profile over entries 0 through that
    /// count.
    /// </summary>
    private async Task<List<MaceIndex>?> UpdateIndex(MeterManager instance, SpodesObject profile,
        MaceProfilePeriod period, bool needReconnect)
    {
        StatusPanelHelper.Send(StringResources.ReadBegin);
        try
        {
            ProfileWithScaler maceProfile = instance.Manager.Objects.GetObject<ProfileWithScaler>(profile);
            if (maceProfile == null)
            {
                StatusPanelHelper.Send(StringResources.UnsupportedError);
                return null;
            }

            DlmsProfileGeneric maceMainProfile =
                instance.Manager.Objects.GetObject<DlmsProfileGeneric>(maceProfile.MainProfile);
            if (maceMainProfile == null)
            {
                StatusPanelHelper.Send(StringResources.UnsupportedError);
                return null;
            }

            var result = await maceMainProfile.UpdateValue(instance.Manager, 7);
            if (!result.IsOk)
            {
                StatusPanelHelper.Send(StringResources.ReadError);
                return null;
            }

            // EntriesInUse is only current because of the attribute-7 read above. Without that
            // read, the range would use a stale or missing count.
            result = await maceProfile.UpdateValueWithReconnect(instance.Manager, 0, maceMainProfile.EntriesInUse.Value,
                17, needReconnect ? 3 : 1, 1, 1);
            if (!result.IsOk)
            {
                StatusPanelHelper.Send(StringResources.ReadError);
                return null;
            }

            StatusPanelHelper.Send(StringResources.ReadFinish);
            return ParseIndex(instance, maceProfile, period);
        }
        catch
        {
            StatusPanelHelper.Send(StringResources.ReadError);
            return null;
        }
    }
}

/// <summary>
/// Holds the result of the public UpdateIndex: the combined indexes, the passport serial and type,
/// both transformation coefficients and a derived base voltage.
/// </summary>
public class ReportBaseResponse
{
    public List<MaceIndex> Value { get; } = new();
    public string Serial { get; }
    public string MeterType { get; }
    public ScalableValue AmperageTransformation { get; }
    public ScalableValue VoltageTransformation { get; }
    public double BaseVoltage { get; }

    public ReportBaseResponse(List<MaceIndex> value, string serial, string meterType,
        ScalableValue amperageTransformation, ScalableValue voltageTransformation)
    {
        Value = value;
        MeterType = meterType;
        Serial = serial;
        // The ?? operator binds tighter than ?:, so a null type counts as false and gives 230. A
        // type containing ".2" gives 57.7, and any other type gives 230.
        BaseVoltage = MeterType?.Contains(".2") ?? false ? 57.7 : 230;
        AmperageTransformation = amperageTransformation;
        VoltageTransformation = voltageTransformation;
    }
}

/*
 * Loads the driver file from the repository the way the application does, then checks that its
 * object model agrees with what services and UI expect. DriversFolder finds the drivers directory
 * by walking up from the test binaries. LoadNmeBaseDriver runs DriverManager.Init on that
 * directory and takes one manufacturer's base driver, and each test restores the object model from
 * it. The restored model is compared with the stored records, with the ServiceObjects table of
 * expected types, and with every object the UIModels name. Mismatches are collected into lists so
 * one run reports them all.
 */
using Dlms.Client.DlmsObjectModels;
using Dlms.Client.Types.Date;
using Dlms.DriverSystem;
using Dlms.InteractionLevel.DlmsObjectModels.Enums.ProtocolManager;
using Dlms.InteractionLevel.DlmsObjectModels.Enums.PushSetup;
using Dlms.InteractionLevel.DlmsObjectModels.Objects;
using Dlms.InteractionLevel.DriverSystem.Services.Models.Gateway;
using Dlms.InteractionLevel.DriverSystem.Services.Models.IEC;
using Dlms.InteractionLevel.DriverSystem.Services.Models.Indication;
using Dlms.InteractionLevel.DriverSystem.Services.Models.Power;
using Dlms.InteractionLevel.DlmsObjectModels.Enums;
using Xunit;

namespace PrinoFen.Tests.Interaction;

/// <summary>
/// The shipped driver file 003_PrinoFen/Drivers/NME/Base.ipd, loaded the way the app loads it.
/// DriverManager keeps its manufacturers in static state, so tests that call Init share one collection.
/// </summary>
[Collection("DriverManager")]
public class DriverFileTests
{
    /// <summary>
    /// What 002's Stem services and 003's services fetch with GetObject&lt;T&gt;, with the type they cast to
    /// (collected by grep over GetObject&lt;...&gt;(SpodesObject.X), plus the lists the services walk).
    /// </summary>
    private static readonly (SpodesObject Object, Type Type)[] ServiceObjects =
    {
        // connect, keep-alive, passport (MeterManager, StemMeterType)
        (SpodesObject.LogicalDeviceName, typeof(LDN)),
        (SpodesObject.DriverSoftwareVersion, typeof(DlmsData<Version>)),
        (SpodesObject.Producer, typeof(DlmsData<string>)),
        (SpodesObject.MainMeterType, typeof(DlmsData<string>)),
        (SpodesObject.Region, typeof(DlmsData<MeterRegion>)),
        // clock, tariff schedule, day zones
        (SpodesObject.Clock, typeof(DlmsClock)),
        (SpodesObject.Calendar, typeof(DlmsActivityСalendar)),
        (SpodesObject.DayZoneCalendar, typeof(DlmsActivityСalendar)),
        (SpodesObject.SpecialDaysTable, typeof(DlmsSpecialDayTable)),
        (SpodesObject.LastCalendarActivationDate, typeof(DlmsData<DlmsDateTime>)),
        (SpodesObject.HighPowerZoneThereshold, typeof(DlmsNumberRegister)),
        (SpodesObject.LowPowerZoneThereshold, typeof(DlmsNumberRegister)),
        (SpodesObject.SntpSetup, typeof(DlmsNtpSetup)),
        (SpodesObject.SntpAttempts, typeof(DlmsData<byte>)),
        (SpodesObject.SntpSynchronizationTime, typeof(DlmsData<DlmsTime>)),
        // profiles
        (SpodesObject.VirtualCurrentValuesWithScaler, typeof(ProfileWithScaler)),
        (SpodesObject.VirtualLoadArchiveProfileWithScaler, typeof(ProfileWithScaler)),
        (SpodesObject.VirtualSecondLoadArchiveProfileWithScaler, typeof(ProfileWithScaler)),
        (SpodesObject.VirtualDayArchiveProfileWithScaler, typeof(ProfileWithScaler)),
        (SpodesObject.VirtualMonthArchiveProfileWithScaler, typeof(ProfileWithScaler)),
        (SpodesObject.VirtualHourArchiveProfileWithScaler, typeof(ProfileWithScaler)),
        (SpodesObject.VirtualYearArchiveProfileWithScaler, typeof(ProfileWithScaler)),
        (SpodesObject.VirtualPqpProfileWithScaler, typeof(ProfileWithScaler)),
        (SpodesObject.VirtualDayMaceProfileWithScaler, typeof(ProfileWithScaler)),
        (SpodesObject.VirtualWeekMaceProfileWithScaler, typeof(ProfileWithScaler)),
        (SpodesObject.VirtualHarmonicProfileWithScaler, typeof(ProfileWithScaler)),
        (SpodesObject.VirtualTelemetryProfileWithScaler, typeof(ProfileWithScaler)),
        (SpodesObject.VirtualStemFrequencyProfileWithIndex, typeof(StemFrequencyProfileWithIndex)),
        (SpodesObject.StemFrequencyIndexProfileIndexObject, typeof(DlmsData<ushort>)),
        (SpodesObject.LoadProfilePeriod, typeof(DlmsData<uint>)),
        (SpodesObject.SecondLoadProfilePeriod, typeof(DlmsData<uint>)),
        (SpodesObject.ArchiveBillingPeriod, typeof(DlmsActionSchedule)),
        (SpodesObject.MeteringPointData, typeof(DlmsData<string>)),
        // load control
        (SpodesObject.RelaySettings, typeof(DlmsDisconnectControl)),
        (SpodesObject.AutomaticSwitchOnCount, typeof(DlmsData<uint>)),
        (SpodesObject.AmperageLimiter, typeof(DlmsLimiter)),
        (SpodesObject.PowerLimiter, typeof(DlmsLimiter)),
        (SpodesObject.VoltageLimiter, typeof(DlmsLimiter)),
        (SpodesObject.MagneticLimiter, typeof(DlmsLimiter)),
        (SpodesObject.AmperageUnbalanceLimiter, typeof(DlmsLimiter)),
        (SpodesObject.TemperatureLimiter, typeof(DlmsLimiter)),
        (SpodesObject.TerminalCoverLimiter, typeof(DlmsLimiter)),
        (SpodesObject.DeviceCaseLimiter, typeof(DlmsLimiter)),
        (SpodesObject.EnergyBillingPeriodLimiter, typeof(DlmsLimiter)),
        (SpodesObject.CurrentPresenceEventInAbsenceOfVoltageLimiter, typeof(DlmsLimiter)),
        // network parameters, losses, quality
        (SpodesObject.MaximumActivePowerPhaseA, typeof(DlmsNumberRegister)),
        (SpodesObject.MaximumActivePowerPhaseB, typeof(DlmsNumberRegister)),
        (SpodesObject.MaximumActivePowerPhaseC, typeof(DlmsNumberRegister)),
        (SpodesObject.MaximumActivePowerAnyPhase, typeof(DlmsNumberRegister)),
        (SpodesObject.ActivePowerForPeriod, typeof(DlmsDemandRegister)),
        (SpodesObject.Temperature, typeof(DlmsNumberRegister)),
        (SpodesObject.AngleDirection, typeof(DlmsData<bool>)),
        (SpodesObject.LineLosses, typeof(DlmsNumberRegister)),
        (SpodesObject.TransformationLosses, typeof(DlmsNumberRegister)),
        (SpodesObject.LineResistance, typeof(DlmsNumberRegister)),
        (SpodesObject.TransformationResistance, typeof(DlmsNumberRegister)),
        (SpodesObject.ZeroUnsimmetryCoefficient, typeof(DlmsNumberRegister)),
        (SpodesObject.ReverseUnsimmetryCoefficient, typeof(DlmsNumberRegister)),
        (SpodesObject.ShortFlickerPhaseA, typeof(DlmsNumberRegister)),
        (SpodesObject.ShortFlickerPhaseB, typeof(DlmsNumberRegister)),
        (SpodesObject.ShortFlickerPhaseC, typeof(DlmsNumberRegister)),
        (SpodesObject.LongFlickerPhaseA, typeof(DlmsNumberRegister)),
        (SpodesObject.LongFlickerPhaseB, typeof(DlmsNumberRegister)),
        (SpodesObject.LongFlickerPhaseC, typeof(DlmsNumberRegister)),
        (SpodesObject.PositiveDeviationPhaseA, typeof(DlmsNumberRegister)),
        (SpodesObject.PositiveDeviationPhaseB, typeof(DlmsNumberRegister)),
        (SpodesObject.PositiveDeviationPhaseC, typeof(DlmsNumberRegister)),
        (SpodesObject.NegativeDeviationPhaseA, typeof(DlmsNumberRegister)),
        (SpodesObject.NegativeDeviationPhaseB, typeof(DlmsNumberRegister)),
        (SpodesObject.NegativeDeviationPhaseC, typeof(DlmsNumberRegister)),
        (SpodesObject.CurrentReactive, typeof(DlmsNumberRegister)),
        (SpodesObject.CurrentDuration, typeof(DlmsNumberRegister)),
        (SpodesObject.FrequencyDeviation, typeof(DlmsNumberRegister)),
        (SpodesObject.HighZoneDuration, typeof(DlmsNumberRegister)),
        (SpodesObject.LowZoneDuration, typeof(DlmsNumberRegister)),
        (SpodesObject.LowZoneMaxValue, typeof(DlmsNumberRegister)),
        (SpodesObject.HighZoneMaxValue, typeof(DlmsNumberRegister)),
        (SpodesObject.CurrentDayZone, typeof(DlmsData<byte>)),
        // configuration
        (SpodesObject.TransformationCoefficentAmperage, typeof(DlmsData<uint>)),
        (SpodesObject.TransformationCoefficentVoltage, typeof(DlmsData<uint>)),
        (SpodesObject.TransformationCoefficentAmperageExtended, typeof(DlmsData<byte>)),
        (SpodesObject.TransformationCoefficentVoltageExtended, typeof(DlmsData<byte>)),
        (SpodesObject.ApplyTransformationRatiosByMeter, typeof(DlmsData<bool>)),
        (SpodesObject.CurrentReadingsResetTable, typeof(DlmsScriptTable)),
        (SpodesObject.ImpulseMode, typeof(DlmsScriptTable)),
        (SpodesObject.TelemetryMode, typeof(DlmsData<byte>)),
        (SpodesObject.OutputMode, typeof(DlmsData<byte>)),
        (SpodesObject.IndicationSwitchTime, typeof(DlmsData<byte>)),
        (SpodesObject.StemIndicationCycle1, typeof(DlmsData<byte[]>)),
        (SpodesObject.StemIndicationCycle2, typeof(DlmsData<byte[]>)),
        (SpodesObject.StemIndicationCycle3, typeof(DlmsData<byte[]>)),
        (SpodesObject.StemIndicationCycle4, typeof(DlmsData<byte[]>)),
        (SpodesObject.StemIndicationCycle5, typeof(DlmsData<byte[]>)),
        (SpodesObject.LCDMode, typeof(DlmsData<LcdSettings>)),
        (SpodesObject.TamperMode, typeof(DlmsData<TamperMode>)),
        (SpodesObject.CommitPermissionActiveExport, typeof(DlmsData<bool>)),
        (SpodesObject.TgThreshold, typeof(DlmsNumberRegister)),
        (SpodesObject.MaxAmperageThreshold, typeof(DlmsNumberRegister)),
        (SpodesObject.MatchedVoltage, typeof(DlmsNumberRegister)),
        (SpodesObject.LowVoltageThreshold, typeof(DlmsNumberRegister)),
        (SpodesObject.HighVoltageThreshold, typeof(DlmsNumberRegister)),
        (SpodesObject.AbortVoltageThreshold, typeof(DlmsNumberRegister)),
        (SpodesObject.ZeroUnsimmetryThreshold, typeof(DlmsNumberRegister)),
        (SpodesObject.ReverseUnsimmetryThreshold, typeof(DlmsNumberRegister)),
        (SpodesObject.IECAbsoluteVoltageThreshold, typeof(DlmsNumberRegister)),
        (SpodesObject.IECAbsoluteAmperageThreshold, typeof(DlmsNumberRegister)),
        (SpodesObject.IECAbsoluteFrequencyThreshold, typeof(DlmsNumberRegister)),
        (SpodesObject.IECAbsoluteActivePowerThreshold, typeof(DlmsNumberRegister)),
        (SpodesObject.IECAbsoluteReactivePowerThreshold, typeof(DlmsNumberRegister)),
        (SpodesObject.IECAbsoluteFullPowerThreshold, typeof(DlmsNumberRegister)),
        (SpodesObject.IECRelativeVoltageThreshold, typeof(DlmsNumberRegister)),
        (SpodesObject.IECRelativeAmperageThreshold, typeof(DlmsNumberRegister)),
        (SpodesObject.IECRelativeFrequencyThreshold, typeof(DlmsNumberRegister)),
        (SpodesObject.IECRelativeActivePowerThreshold, typeof(DlmsNumberRegister)),
        (SpodesObject.IECRelativeReactivePowerThreshold, typeof(DlmsNumberRegister)),
        (SpodesObject.IECRelativeFullPowerThreshold, typeof(DlmsNumberRegister)),
        (SpodesObject.IECTransformationCoefficientApplied, typeof(DlmsData<bool>)),
        (SpodesObject.IECTimezoneSettings, typeof(DlmsData<IecTimezoneSettings>)),
        // interfaces
        (SpodesObject.OptopPortSettings, typeof(DlmsHdlcSetup)),
        (SpodesObject.Rs1Settings, typeof(DlmsHdlcSetup)),
        (SpodesObject.Rs2Settings, typeof(DlmsHdlcSetup)),
        (SpodesObject.Rs1Timeout, typeof(DlmsData<ushort>)),
        (SpodesObject.Rs2Timeout, typeof(DlmsData<ushort>)),
        (SpodesObject.GsmGprsSetup, typeof(DlmsGprsSetup)),
        (SpodesObject.GsmGprsSetupSecondSim, typeof(DlmsGprsSetup)),
        (SpodesObject.GsmCommunicationParameters, typeof(DlmsNotNumberRegister<string>)),
        (SpodesObject.GsmDiagnostic, typeof(DlmsGSMDiagnostic)),
        (SpodesObject.GsmClientIp4Setup, typeof(DlmsIp4Setup)),
        (SpodesObject.GsmServerIp4Setup, typeof(DlmsIp4Setup)),
        (SpodesObject.GsmServerTcpUdpSetup, typeof(DlmsTcpUdpSetup)),
        (SpodesObject.GsmHdlcSettings, typeof(DlmsHdlcSetup)),
        (SpodesObject.GsmIMEI, typeof(DlmsData<string>)),
        (SpodesObject.GsmSecondSimSmsCenter, typeof(DlmsData<string>)),
        (SpodesObject.GsmActiveSim, typeof(DlmsData<byte>)),
        (SpodesObject.EthernetMac, typeof(DlmsMacAddressSetup)),
        (SpodesObject.EthernetTcpUdpSetup, typeof(DlmsTcpUdpSetup)),
        (SpodesObject.EthernetIp4Setup, typeof(DlmsIp4Setup)),
        (SpodesObject.EthernetSocket1TcpUdpSetup, typeof(DlmsTcpUdpSetup)),
        (SpodesObject.EthernetSocket1Ip4Setup, typeof(DlmsIp4Setup)),
        (SpodesObject.EthernetSocket2TcpUdpSetup, typeof(DlmsTcpUdpSetup)),
        (SpodesObject.EthernetSocket2Ip4Setup, typeof(DlmsIp4Setup)),
        (SpodesObject.EthernetHdlcSettings, typeof(DlmsHdlcSetup)),
        (SpodesObject.EthernetMode, typeof(DlmsData<byte>)),
        (SpodesObject.ProtocolManager, typeof(DlmsData<Dictionary<ProtocolManagerInterface, ProtocolManagerProtocol>>)),
        (SpodesObject.GatewayTimeout, typeof(DlmsData<uint>)),
        (SpodesObject.GatewayType, typeof(DlmsData<GatewayType>)),
        (SpodesObject.GatewayConnectionStatus, typeof(DlmsData<GatewayConnectionStatus>)),
        (SpodesObject.GatewayTypeScriptTable, typeof(DlmsScriptTable)),
        (SpodesObject.PushSetup, typeof(DlmsPushSetup)),
        (SpodesObject.PushState, typeof(DlmsData<PushState>)),
        // security, firmware update
        (SpodesObject.CurrentConnectionSecuritySetup, typeof(DlmsSecuritySetup)),
        (SpodesObject.AssociationLogicalNameReader, typeof(DlmsAssociationLogicalName)),
        (SpodesObject.AssociationLogicalNameConfigurator, typeof(DlmsAssociationLogicalName)),
        (SpodesObject.PuImageTransfer, typeof(DlmsImageTransfer)),
        (SpodesObject.MiImageTransfer, typeof(DlmsImageTransfer)),
        (SpodesObject.FirmwareVerifyingStatus, typeof(DlmsData<ImageTransferStatus>)),
        // system data, statistics
        (SpodesObject.BatteryVoltage, typeof(DlmsNumberRegister)),
        (SpodesObject.MeterPowerState, typeof(DlmsData<MeterPowerStateEnum>)),
        (SpodesObject.MeterStatus, typeof(DlmsData<byte>)),
        (SpodesObject.MagneticFieldCounter, typeof(DlmsData<uint>)),
        (SpodesObject.MeterOpeningsCounter, typeof(DlmsData<uint>)),
        (SpodesObject.CoverOpeningsCounter, typeof(DlmsData<uint>)),
        (SpodesObject.ConfigurationCounter, typeof(DlmsData<uint>)),
        (SpodesObject.VoltageControlCounter, typeof(DlmsData<uint>)),
        (SpodesObject.VoltageOutCounter, typeof(DlmsData<uint>)),
        (SpodesObject.VoltageOut20PercentCounter, typeof(DlmsData<uint>)),
        (SpodesObject.EnergyResetCounter, typeof(DlmsData<uint>)),
        (SpodesObject.MeterOpenDuration, typeof(DlmsData<uint>)),
        (SpodesObject.CoverOpeningsDuration, typeof(DlmsData<uint>)),
        (SpodesObject.MeterFullOpenDuration, typeof(DlmsData<uint>)),
        (SpodesObject.FullCoverOpeningsDuration, typeof(DlmsData<uint>)),
        (SpodesObject.LastMagneticDuration, typeof(DlmsData<uint>)),
        (SpodesObject.FullMagneticDuration, typeof(DlmsData<uint>)),
        (SpodesObject.LastVoltageOutDuration, typeof(DlmsData<uint>)),
        (SpodesObject.VoltageOutTotalDuration, typeof(DlmsData<uint>)),
        (SpodesObject.VoltageOut20TotalDuration, typeof(DlmsData<uint>)),
        (SpodesObject.VoltageOut20LastDuration, typeof(DlmsData<uint>)),
        (SpodesObject.ConfigurationDate, typeof(DlmsData<DlmsDateTime>)),
        (SpodesObject.CalibrationDate, typeof(DlmsData<DlmsDateTime>)),
        (SpodesObject.TimeSetDate, typeof(DlmsData<DlmsDateTime>)),
        (SpodesObject.BodyOpenDate, typeof(DlmsData<DlmsDateTime>)),
        (SpodesObject.MagnecticDate, typeof(DlmsData<DlmsDateTime>)),
        (SpodesObject.CoverOpenDate, typeof(DlmsData<DlmsDateTime>)),
        (SpodesObject.SoftwareUpdateDate, typeof(DlmsData<DlmsDateTime>)),
        (SpodesObject.LastVoltageOutDate, typeof(DlmsData<DlmsDateTime>)),
        (SpodesObject.LastVoltageOut20PercentDate, typeof(DlmsData<DlmsDateTime>)),
        (SpodesObject.LastEnergyResetDate, typeof(DlmsData<DlmsDateTime>)),
    };

    private static string DriversFolder()
    {
        // Starts at the test output folder and climbs parent directories until one contains
        // 003_PrinoFen/Drivers. The test therefore works at any output folder depth.
        var dir = new DirectoryInfo(AppContext.BaseDirectory);
        while (dir != null && !Directory.Exists(Path.Combine(dir.FullName, "003_PrinoFen", "Drivers")))
        {
            dir = dir.Parent;
        }

        // If no ancestor holds the folder, dir ends as null and the test fails here rather than
        // with a path error later.
        Assert.NotNull(dir);
        // The null-forgiving operator only quiets the compiler; a null dir has already failed the
        // test on the line above.
        return Path.Combine(dir!.FullName, "003_PrinoFen", "Drivers");
    }

    private static async Task<RenrilioDriver> LoadNmeBaseDriver()
    {
        // Init is called again by every test on the same folder. Assert.Single then fails if no
        // manufacturer, or more than one, has the Id "NME".
        await DriverManager.Init(DriversFolder());
        var manufacturer = Assert.Single(DriverManager.Manufacturers, m => m.Id == "NME");
        // GetBaseDriver can yield null, and the next assert turns that into a test failure.
        var driver = await manufacturer.GetBaseDriver();
        Assert.NotNull(driver);
        return driver!;
    }

    [Fact]
    public async Task BaseDriver_RestoresEveryStoredObject_ForAnyFirmwareVersion()
    {
        var driver = await LoadNmeBaseDriver();
        // AllObjects must hold exactly one entry. Its value is the stored array of object records
        // that every restore is measured against.
        var stored = Assert.Single(driver.AllObjects).Value;

        foreach (var version in new Version?[] { null, new Version(1, 2, 3, 4) })
        {
            // A null version and a concrete one must both restore the same number of objects.
            var objects = driver.RestoreObjectModel(version!).Objects;
            Assert.Equal(stored.Length, objects.Count);
            // Order counts as well as type: each restored object's runtime type must equal the
            // ObjectType of the stored record at the same position.
            Assert.Equal(stored.Select(dto => dto.ObjectType), objects.Select(o => o.GetType()));
        }
    }

    [Fact]
    public async Task BaseDriver_HoldsEveryServiceObject_WithTheTypeTheServiceCastsTo()
    {
        var model = (await LoadNmeBaseDriver()).RestoreObjectModel(null!);

        // When GetObject returns null, the type comparison is unequal, so absent objects are
        // reported as missing alongside wrongly typed ones.
        var wrong = ServiceObjects
            .Where(x => model.GetObject(x.Object)?.GetType() != x.Type)
            .Select(x => $"{x.Object}: {model.GetObject(x.Object)?.GetType().Name ?? "missing"}")
            .ToList();

        // The list holds one entry per mismatch, object name then found type name, so a failure
        // shows all of them at once.
        Assert.Empty(wrong);
    }

    [Fact]
    public async Task UiModels_NameOnlyObjectsOfTheModel()
    {
        var driver = await LoadNmeBaseDriver();
        var model = driver.RestoreObjectModel(null!);
        var ui = driver.UIModels;
        var missing = new List<string>();

        // Appends each listed SpodesObject whose model object is absent or not a TObject to
        // missing, tagged with where. A null list fails at once instead.
        void Expect<TObject>(IEnumerable<SpodesObject>? objects, string where) where TObject : class
        {
            Assert.NotNull(objects);
            missing.AddRange(objects!.Where(o => model.GetObject(o) is not TObject).Select(o => $"{where}: {o}"));
        }

        // FirmwareName is shown from UIModels.FirmwareName, not read from the meter.
        Expect<ISingleValueObject>(ui.PassportInformationObjects.Where(o => o != SpodesObject.FirmwareName), "passport");
        var network = ui.NetworkParametersObjects;
        // All five phase and sum lists, plus every object with a display accuracy entry, must
        // resolve to number registers. A null list makes Concat throw, which also fails the test.
        Expect<DlmsNumberRegister>(network.PhaseAObjects!.Concat(network.PhaseBObjects!).Concat(network.PhaseCObjects!)
            .Concat(network.SumObjects!).Concat(network.OtherObjects!).Concat(ui.ObjectsDisplayAccuracy.Keys), "network");
        // Event logs that are offered or resettable must exist as EventProfile objects.
        Expect<EventProfile>(ui.EventProfilesModels.AvailableProfiles!.Concat(ui.EventProfilesModels.ResettableProfiles!), "event logs");
        var archives = ui.ArchivesSettings;
        // Resettable archives must exist as DlmsProfileGeneric objects.
        Expect<DlmsProfileGeneric>(archives.ResettableArchives, "resettable archives");
        foreach (var archive in new[] { archives.LoadProfileArchive, archives.SecondLoadProfileArchive, archives.DayProfileArchive,
                     archives.MonthProfileArchive, archives.HourProfileArchive, archives.YearProfileArchive,
                     archives.PqpProfileArchive, archives.StemFrequencyProfile })
        {
            // Archive columns and bar charts only need to exist as some DlmsObject. A null archive
            // or list throws here, which also fails the test.
            Expect<DlmsObject>(archive!.Items!.Concat(archive.BarCharts!), "archive columns");
        }

        // Every ProfileWithScaler in the model is checked, not only those in ServiceObjects. Its
        // main profile must be a DlmsProfileGeneric and its scaler profile a DlmsScalerProfile.
        foreach (var profile in model.Objects.OfType<ProfileWithScaler>())
        {
            Expect<DlmsProfileGeneric>(new[] { profile.MainProfile }, $"{profile.SpodesObject}");
            Expect<DlmsScalerProfile>(new[] { profile.ScalerProfile }, $"{profile.SpodesObject}");
        }

        // The frequency profile is fetched typed, and its main and index profiles are checked the
        // same way as the scaled profiles.
        var frequency = model.GetObject<StemFrequencyProfileWithIndex>(SpodesObject.VirtualStemFrequencyProfileWithIndex);
        Expect<DlmsProfileGeneric>(new[] { frequency.MainProfile }, "frequency");
        Expect<DlmsStemFrequencyIndexProfile>(new[] { frequency.IndexProfile }, "frequency");

        // Asserting only after every Expect call lists all unresolved references together.
        Assert.Empty(missing);
        // These UI values have no object in the model, so only their presence is checked.
        Assert.NotEmpty(ui.RelaySettings.AvailableModes!);
        Assert.NotEmpty(ui.ImpulseModes);
        Assert.NotEmpty(ui.AvailableIndicationModes);
        Assert.NotNull(ui.MaxIndicationModeCount);
        Assert.False(string.IsNullOrEmpty(ui.FirmwareName));
    }
}

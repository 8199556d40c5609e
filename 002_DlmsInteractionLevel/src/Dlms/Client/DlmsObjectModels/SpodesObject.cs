using Dlms.InteractionLevel;
using Dlms.InteractionLevel.Extensions;

namespace Dlms.Client.DlmsObjectModels
{
    /// <summary>
    /// The SpodesObject enum represents various objects and attributes used in a meter or device. Each enum value is associated with a specific meaning related to device operation or its properties. Here's a brief overview of some categories and key examples:
    /// Device identification and information:
    /// MeterSerial: Serial number of the meter.
    /// Producer: Manufacturer of the meter.
    /// MeterType: Type of the meter.
    /// Environment and sensors:
    /// Temperature: Ambient or internal temperature.
    /// Frequency: Operating frequency of the meter.
    /// Time and tariffs:
    /// Clock: Real-time clock on the meter.
    /// CurrentTariff: The tariff currently applied.
    /// Energy metering and profiles:
    /// ActivePowerA, ReactivePowerB, PowerFactorC: Instantaneous measurements for each phase.
    /// LoadProfile, MonthProfile: Profiles logging usage over time.
    /// Relays and events:
    /// RelaySettings: Configuration of relay operation.
    /// Various events like TgEvent, VoltageEvent, CommunicationEvent: Capture tampering, status changes, or detected anomalies.
    /// Software and communication settings:
    /// SoftwareVersion: Version of installed firmware.
    /// OptopPortSettings, Rs1Settings: Settings for communication ports.
    /// Energy archives:
    /// Archives like LoadArchiveProfile summarize measurements over periods for analytics or billing.
    /// This enum is likely used for configuring or querying data from a smart meter via a specific protocol.
    /// </summary>
    public enum SpodesObject: uint   
    {
        /// <summary>
        /// Represents the meter serial number.
        /// </summary>
        [LocalizedDescription(nameof(Resources.MeterSerial), typeof(Resources))]
        MeterSerial = 0,
        /// <summary>
        /// Represents the producer.
        /// </summary>
        [LocalizedDescription(nameof(Resources.Producer), typeof(Resources))]
        Producer = 1,
        /// <summary>
        /// Represents the temperature.
        /// </summary>
        [LocalizedDescription(nameof(Resources.Temperature), typeof(Resources))]
        Temperature = 2,
        /// <summary>
        /// Represents the frequency.
        /// </summary>
        [LocalizedDescription(nameof(Resources.Frequency), typeof(Resources))]
        Frequency = 3,
        /// <summary>
        /// Represents the load profile.
        /// </summary>
        LoadProfile = 4,
        /// <summary>
        /// Represents the month profile.
        /// </summary>
        MonthProfile = 5,
        /// <summary>
        /// Represents the month scaler profile.
        /// </summary>
        MonthScalerProfile = 6,
        /// <summary>
        /// Represents the logical device name.
        /// </summary>
        LogicalDeviceName = 7,
        /// <summary>
        /// Represents the meter type.
        /// </summary>
        [LocalizedDescription(nameof(Resources.MeterType), typeof(Resources))]
        MeterType = 8,
        /// <summary>
        /// Represents the spodes version.
        /// </summary>
        [LocalizedDescription(nameof(Resources.SpodesVersion), typeof(Resources))]
        SpodesVersion = 9,
        /// <summary>
        /// Represents the transformation coefficient of amperage.
        /// </summary>
        [LocalizedDescription(nameof(Resources.TransformationCoefficentAmperage), typeof(Resources))]
        TransformationCoefficentAmperage = 10,
        /// <summary>
        /// Represents the transformation coefficient of voltage.
        /// </summary>
        [LocalizedDescription(nameof(Resources.TransformationCoefficentVoltage), typeof(Resources))]
        TransformationCoefficentVoltage = 11,
        /// <summary>
        /// Represents the current tariff.
        /// </summary>
        [LocalizedDescription(nameof(Resources.CurrentTariff), typeof(Resources))]
        CurrentTariff = 12,
        /// <summary>
        /// Represents the software verison.
        /// </summary>
        [LocalizedDescription(nameof(Resources.SoftwareVersion), typeof(Resources))]
        SoftwareVersion = 13,
        /// <summary>
        /// Represents the clock.
        /// </summary>
        [LocalizedDescription(nameof(Resources.Clock), typeof(Resources))]
        Clock = 14,
        /// <summary>
        /// Represents the production date.
        /// </summary>
        [LocalizedDescription(nameof(Resources.ProductionDate), typeof(Resources))]
        ProductionDate = 15,
        /// <summary>
        /// Represents the CRC.
        /// </summary>
        [LocalizedDescription(nameof(Resources.Crc), typeof(Resources))]
        Crc = 16,
        /// <summary>
        /// Represents the metrological software version.
        /// </summary>
        [LocalizedDescription(nameof(Resources.MetrologicalSoftwareVersion), typeof(Resources))]
        MetrologicalSoftwareVersion = 17,
        /// <summary>
        /// Represents the relay settings.
        /// </summary>
        RelaySettings = 18,
        /// <summary>
        /// Represents the current values profile.
        /// </summary>
        CurrentValuesProfile = 19,
        /// <summary>
        /// Represents the current value scale profile.
        /// </summary>
        CurrentValuesScalerProfile = 20,
        /// <summary>
        /// Represents voltage value for A phase.
        /// </summary>
        [LocalizedDescription(nameof(Resources.VoltageA), typeof(Resources))]
        VoltageA = 21,
        /// <summary>
        /// Represents voltage value for B phase.
        /// </summary>
        [LocalizedDescription(nameof(Resources.VoltageB), typeof(Resources))]
        VoltageB = 22,
        /// <summary>
        /// Represents voltage value for C phase.
        /// </summary>
        [LocalizedDescription(nameof(Resources.VoltageC), typeof(Resources))]
        VoltageC = 23,
        /// <summary>
        /// Represents amperage value for A phase.
        /// </summary>
        [LocalizedDescription(nameof(Resources.AmperageA), typeof(Resources))]
        AmperageA = 24,
        /// <summary>
        /// Represents amperage value for B phase.
        /// </summary>
        [LocalizedDescription(nameof(Resources.AmperageB), typeof(Resources))]
        AmperageB = 25,
        /// <summary>
        /// Represents amperage value for C phase.
        /// </summary>
        [LocalizedDescription(nameof(Resources.AmperageC), typeof(Resources))]
        AmperageC = 26,
        /// <summary>
        /// Represents active power value for A phase.
        /// </summary>
        [LocalizedDescription(nameof(Resources.ActivePowerA), typeof(Resources))]
        ActivePowerA = 27,
        /// <summary>
        /// Represents active power value for B phase.
        /// </summary>
        [LocalizedDescription(nameof(Resources.ActivePowerB), typeof(Resources))]
        ActivePowerB = 28,
        /// <summary>
        /// Represents active power value for C phase.
        /// </summary>
        [LocalizedDescription(nameof(Resources.ActivePowerC), typeof(Resources))]
        ActivePowerC = 29,
        /// <summary>
        /// Represents reactive power value for A phase.
        /// </summary>
        [LocalizedDescription(nameof(Resources.ReactivePowerA), typeof(Resources))]
        ReactivePowerA = 30,
        /// <summary>
        /// Represents reactive power value for B phase.
        /// </summary>
        [LocalizedDescription(nameof(Resources.ReactivePowerB), typeof(Resources))]
        ReactivePowerB = 31,
        /// <summary>
        /// Represents reactive power value for C phase.
        /// </summary>
        [LocalizedDescription(nameof(Resources.ReactivePowerC), typeof(Resources))]
        ReactivePowerC = 32,
        /// <summary>
        /// Represents full power value for A phase.
        /// </summary>
        [LocalizedDescription(nameof(Resources.FullPowerA), typeof(Resources))]
        FullPowerA = 33,
        /// <summary>
        /// Represents full power value for B phase.
        /// </summary>
        [LocalizedDescription(nameof(Resources.FullPowerB), typeof(Resources))]
        FullPowerB = 34,
        /// <summary>
        /// Represents full power value for C phase.
        /// </summary>
        [LocalizedDescription(nameof(Resources.FullPowerC), typeof(Resources))]
        FullPowerC = 35,
        /// <summary>
        /// Represents power factor value for A phase.
        /// </summary>
        [LocalizedDescription(nameof(Resources.PowerFactorA), typeof(Resources))]
        PowerFactorA = 36,
        /// <summary>
        /// Represents power factor value for B phase.
        /// </summary>
        [LocalizedDescription(nameof(Resources.PowerFactorB), typeof(Resources))]
        PowerFactorB = 37,
        /// <summary>
        /// Represents power factor value for C phase.
        /// </summary>
        [LocalizedDescription(nameof(Resources.PowerFactorC), typeof(Resources))]
        PowerFactorC = 38,
        /// <summary>
        /// Represents Tg value for A phase.
        /// </summary>
        [LocalizedDescription(nameof(Resources.TgA), typeof(Resources))]
        TgA = 39,
        /// <summary>
        /// Represents Tg value for B phase.
        /// </summary>
        [LocalizedDescription(nameof(Resources.TgB), typeof(Resources))]
        TgB = 40,
        /// <summary>
        /// Represents Tg value for C phase.
        /// </summary>
        [LocalizedDescription(nameof(Resources.TgC), typeof(Resources))]
        TgC = 41,
        /// <summary>
        /// Represents inphase angel value for A phase.
        /// </summary>
        [LocalizedDescription(nameof(Resources.InphaseAngelA), typeof(Resources))]
        InphaseAngelA = 42,
        /// <summary>
        /// Represents InphaseAngel value for B phase.
        /// </summary>
        [LocalizedDescription(nameof(Resources.InphaseAngelB), typeof(Resources))]
        InphaseAngelB = 43,
        /// <summary>
        /// Represents inphase angel value for C phase.
        /// </summary>
        [LocalizedDescription(nameof(Resources.InphaseAngelC), typeof(Resources))]
        InphaseAngelC = 44,
        /// <summary>
        /// Represents total active power value.
        /// </summary>
        [LocalizedDescription(nameof(Resources.ActivePowerSum), typeof(Resources))]
        ActivePowerSum = 45,
        /// <summary>
        /// Represents total reactive power value.
        /// </summary>
        [LocalizedDescription(nameof(Resources.ReactivePowerSum), typeof(Resources))]
        ReactivePowerSum = 46,
        /// <summary>
        /// Represents total full power value.
        /// </summary>
        [LocalizedDescription(nameof(Resources.FullPowerSum), typeof(Resources))]
        FullPowerSum = 47,
        /// <summary>
        /// Represents total power factor value.
        /// </summary>
        [LocalizedDescription(nameof(Resources.PowerFactorSum), typeof(Resources))]
        PowerFactorSum = 48,
        /// <summary>
        /// Represents Tg value.
        /// </summary>
        [LocalizedDescription(nameof(Resources.Tg), typeof(Resources))]
        Tg = 49,
        /// <summary>
        /// Represents linear voltage value for AB phase.
        /// </summary>
        [LocalizedDescription(nameof(Resources.LineVoltageAB), typeof(Resources))]
        LineVoltageAB = 50,
        /// <summary>
        /// Represents linear voltage value for BC phase.
        /// </summary>
        [LocalizedDescription(nameof(Resources.LineVoltageBC), typeof(Resources))]
        LineVoltageBC = 51,
        /// <summary>
        /// Represents linear voltage value for AC phase.
        /// </summary>
        [LocalizedDescription(nameof(Resources.LineVoltageAC), typeof(Resources))]
        LineVoltageAC = 52,
        /// <summary>
        /// Represents phase angel value for AB phase.
        /// </summary>
        [LocalizedDescription(nameof(Resources.PhaseAngleAB), typeof(Resources))]
        PhaseAngleAB = 53,
        /// <summary>
        /// Represents phase angel value for AC phase.
        /// </summary>
        [LocalizedDescription(nameof(Resources.PhaseAngleAC), typeof(Resources))]
        PhaseAngleAC = 54,
        /// <summary>
        /// Represents the neustral amperage value.
        /// </summary>
        [LocalizedDescription(nameof(Resources.NeutralAmperage), typeof(Resources))]
        NeutralAmperage = 55,
        /// <summary>
        /// Represents the differential amperage value.
        /// </summary>
        [LocalizedDescription(nameof(Resources.DifferentialAmperage), typeof(Resources))]
        DifferentialAmperage = 56,
        /// <summary>
        /// Represents on-off event profile object.
        /// </summary>
        [LocalizedDescription(nameof(Resources.OnOffEventProfile), typeof(Resources))]
        OnOffEventProfile = 57,
        /// <summary>
        /// Represents event object.
        /// </summary>
        OnOffEvent = 58,
        /// <summary>
        /// Represents exgternal influences profile object.
        /// </summary>
        [LocalizedDescription(nameof(Resources.ExternalInfluencesProfile), typeof(Resources))]
        ExternalInfluencesProfile = 59,
        /// <summary>
        /// Represents event object.
        /// </summary>
        ExternalInfluencesEvent = 60,
        /// <summary>
        /// Represents worktime object.
        /// </summary>
        Worktime = 61,
        /// <summary>
        /// Represents the Tg event profile object.
        /// </summary>
        [LocalizedDescription(nameof(Resources.TgEventProfile), typeof(Resources))]
        TgEventProfile = 62,
        /// <summary>
        /// Represents event object.
        /// </summary>
        TgEvent = 63,
        /// <summary>
        /// Represents the access control event profile object.
        /// </summary>
        [LocalizedDescription(nameof(Resources.AccessControlEventProfile), typeof(Resources))]
        AccessControlEventProfile = 64,
        /// <summary>
        /// Represents event object.
        /// </summary>
        AccessControlEvent = 65,
        /// <summary>
        /// Represents interface object.
        /// </summary>
        Interface = 66,
        /// <summary>
        /// Represents address object.
        /// </summary>
        Address = 67,
        /// <summary>
        /// Represents the communication event profile object.
        /// </summary>
        [LocalizedDescription(nameof(Resources.CommunicationEventProfile), typeof(Resources))]
        CommunicationEventProfile = 68,
        /// <summary>
        /// Represents event object.
        /// </summary>
        CommunicationEvent = 69,
        /// <summary>
        /// Represents the self diagnosis event profile object.
        /// </summary>
        [LocalizedDescription(nameof(Resources.SelfDiagnosisEventProfile), typeof(Resources))]
        SelfDiagnosisEventProfile = 70,
        /// <summary>
        /// Represents event object.
        /// </summary>
        SelfDiagnosisEvent = 71,
        /// <summary>
        /// Represents the amperage event profile object.
        /// </summary>
        [LocalizedDescription(nameof(Resources.AmperageEventProfile), typeof(Resources))]
        AmperageEventProfile = 72,
        /// <summary>
        /// Represents event object.
        /// </summary>
        AmperageEvent = 73,
        /// <summary>
        /// Represents the time before correction object.
        /// </summary>
        TimeBeforeCorrection = 74,
        /// <summary>
        /// Represents the time correction event profile object.
        /// </summary>
        [LocalizedDescription(nameof(Resources.TimeCorrectionEventProfile), typeof(Resources))]
        TimeCorrectionEventProfile = 75,
        /// <summary>
        /// Represents the input-output state event profile object.
        /// </summary>
        [LocalizedDescription(nameof(Resources.InputOutputStateEventProfile), typeof(Resources))]
        InputOutputStateEventProfile = 76,
        /// <summary>
        /// Represents event object.
        /// </summary>
        InputOutputStateEvent = 77,
        /// <summary>
        /// Represents the network quality event profile object.
        /// </summary>
        [LocalizedDescription(nameof(Resources.NetworkQualityEventProfile), typeof(Resources))]
        NetworkQualityEventProfile = 78,
        /// <summary>
        /// Represents event object.
        /// </summary>
        NetworkQualityProfileEvent = 79,
        /// <summary>
        /// Represents the data correction event profile object.
        /// </summary>
        [LocalizedDescription(nameof(Resources.DataCorrectionEventProfile), typeof(Resources))]
        DataCorrectionEventProfile = 80,
        /// <summary>
        /// Represents event object.
        /// </summary>
        DataCorrectionEvent = 81,
        /// <summary>
        /// Represents the duration of dip overvoltage object.
        /// </summary>
        DurationOfDipOvervoltage = 82,
        /// <summary>
        /// Represents the depth of dip overvoltage object.
        /// </summary>
        DepthOfDipOvervoltage = 83,
        /// <summary>
        /// Represents average voltage of any phase.
        /// </summary>
        VoltageOfAnyPhase = 84,
        /// <summary>
        /// Represents the voltage event profile object.
        /// </summary>
        [LocalizedDescription(nameof(Resources.VoltageEventProfile), typeof(Resources))]
        VoltageEventProfile = 85,
        /// <summary>
        /// Represents event object.
        /// </summary>
        VoltageEvent = 86,
        /// <summary>
        /// Represents load archive profile object.
        /// </summary>
        [LocalizedDescription(nameof(Resources.LoadArchiveProfile), typeof(Resources))]
        LoadArchiveProfile = 87,
        /// <summary>
        /// Represents load archive scaler profile object.
        /// </summary>
        LoadArchiveScalerProfile = 88,
        /// <summary>
        /// Represents load archive voltage A.
        /// </summary>
        [LocalizedDescription(nameof(Resources.VoltageA), typeof(Resources))]
        StemArchiveVoltageA = 89,
        /// <summary>
        /// Represents load archive voltage B.
        /// </summary>
        [LocalizedDescription(nameof(Resources.VoltageB), typeof(Resources))]
        StemArchiveVoltageB = 90,
        /// <summary>
        /// Represents load archive voltage C.
        /// </summary>
        [LocalizedDescription(nameof(Resources.VoltageC), typeof(Resources))]
        StemArchiveVoltageC = 91,
        /// <summary>
        /// Represents load archive active energy import.
        /// </summary>
        [LocalizedDescription(nameof(Resources.ActiveEnergyImport), typeof(Resources))]
        ActiveEnergyImport = 92,
        /// <summary>
        /// Represents load archive active energy export.
        /// </summary>
        [LocalizedDescription(nameof(Resources.ActiveEnergyExport), typeof(Resources))]
        ActiveEnergyExport = 93,
        /// <summary>
        /// Represents load archive reactive energy import.
        /// </summary>
        [LocalizedDescription(nameof(Resources.ReactiveEnergyImport), typeof(Resources))]
        ReactiveEnergyImport = 94,
        /// <summary>
        /// Represents load archive reactive energy export.
        /// </summary>
        [LocalizedDescription(nameof(Resources.ReactiveEnergyExport), typeof(Resources))]
        ReactiveEnergyExport = 95,
        /// <summary>
        /// Represents load archive max active energy import.
        /// </summary>
        [LocalizedDescription(nameof(Resources.MaxActiveEnergyImport), typeof(Resources))]
        MaxActiveEnergyImport = 96,
        /// <summary>
        /// Represents load archive max active energy export.
        /// </summary>
        [LocalizedDescription(nameof(Resources.MaxActiveEnergyExport), typeof(Resources))]
        MaxActiveEnergyExport = 97,
        /// <summary>
        /// Represents load archive max reactive energy import.
        /// </summary>
        [LocalizedDescription(nameof(Resources.MaxReactiveEnergyImport), typeof(Resources))]
        MaxReactiveEnergyImport = 98,
        /// <summary>
        /// Represents load archive max reactive energy export.
        /// </summary>
        [LocalizedDescription(nameof(Resources.MaxReactiveEnergyExport), typeof(Resources))]
        MaxReactiveEnergyExport = 99,
        /// <summary>
        /// Represents second load archive profile object.
        /// </summary>
        [LocalizedDescription(nameof(Resources.SecondLoadArchiveProfile), typeof(Resources))]
        SecondLoadArchiveProfile = 100,
        /// <summary>
        /// Represents second load scaler profile object.
        /// </summary>
        SecondLoadArchiveScalerProfile = 101,
        /// <summary>
        /// Represents a day archive profile object.
        /// </summary>
        [LocalizedDescription(nameof(Resources.DayArchiveProfile), typeof(Resources))]
        DayArchiveProfile = 102,
        /// <summary>
        /// Represents a day archive scaler profile object.
        /// </summary>
        DayArchiveScalerProfile = 103,
        /// <summary>
        /// Represents a T1 cumulative active energy import.
        /// </summary>
        [LocalizedDescription(nameof(Resources.CumulativeActiveEnergyImportT1), typeof(Resources))]
        CumulativeActiveEnergyImportT1 = 104,
        /// <summary>
        /// Represents a T2 cumulative active energy import.
        /// </summary>
        [LocalizedDescription(nameof(Resources.CumulativeActiveEnergyImportT2), typeof(Resources))]
        CumulativeActiveEnergyImportT2 = 105,
        /// <summary>
        /// Represents a T3 cumulative active energy import.
        /// </summary>
        [LocalizedDescription(nameof(Resources.CumulativeActiveEnergyImportT3), typeof(Resources))]
        CumulativeActiveEnergyImportT3 = 106,
        /// <summary>
        /// Represents a T4 cumulative active energy import.
        /// </summary>
        [LocalizedDescription(nameof(Resources.CumulativeActiveEnergyImportT4), typeof(Resources))]
        CumulativeActiveEnergyImportT4 = 107,
        /// <summary>
        /// Represents a T5 cumulative active energy import.
        /// </summary>
        [LocalizedDescription(nameof(Resources.CumulativeActiveEnergyImportT5), typeof(Resources))]
        CumulativeActiveEnergyImportT5 = 108,
        /// <summary>
        /// Represents a T6 cumulative active energy import.
        /// </summary>
        [LocalizedDescription(nameof(Resources.CumulativeActiveEnergyImportT6), typeof(Resources))]
        CumulativeActiveEnergyImportT6 = 109,
        /// <summary>
        /// Represents a T7 cumulative active energy import.
        /// </summary>
        [LocalizedDescription(nameof(Resources.CumulativeActiveEnergyImportT7), typeof(Resources))]
        CumulativeActiveEnergyImportT7 = 110,
        /// <summary>
        /// Represents a T8 cumulative active energy import.
        /// </summary>
        [LocalizedDescription(nameof(Resources.CumulativeActiveEnergyImportT8), typeof(Resources))]
        CumulativeActiveEnergyImportT8 = 111,
        /// <summary>
        /// Represents a cumulative active energy import.
        /// </summary>
        [LocalizedDescription(nameof(Resources.CumulativeActiveEnergyImport), typeof(Resources))]
        CumulativeActiveEnergyImport = 112,
        /// <summary>
        /// Represents a cumulative active energy export.
        /// </summary>
        [LocalizedDescription(nameof(Resources.CumulativeActiveEnergyExport), typeof(Resources))]
        CumulativeActiveEnergyExport = 113,
        /// <summary>
        /// Represents a cumulative reactive energy import.
        /// </summary>
        [LocalizedDescription(nameof(Resources.CumulativeReactiveEnergyImport), typeof(Resources))]
        CumulativeReactiveEnergyImport = 114,
        /// <summary>
        /// Represents a cumulative reactive energy export.
        /// </summary>
        [LocalizedDescription(nameof(Resources.CumulativeReactiveEnergyExport), typeof(Resources))]
        CumulativeReactiveEnergyExport = 115,
        /// <summary>
        /// Represents a month archive profile object.
        /// </summary>
        [LocalizedDescription(nameof(Resources.MonthArchiveProfile), typeof(Resources))]
        MonthArchiveProfile = 116,
        /// <summary>
        /// Represents a month archive scaler profile object.
        /// </summary>
        MonthArchiveScalerProfile = 117,
        /// <summary>
        /// Represents a hour archive profile object.
        /// </summary>
        [LocalizedDescription(nameof(Resources.HourArchiveProfile), typeof(Resources))]
        HourArchiveProfile = 118,
        /// <summary>
        /// Represents a hour archive scaler profile object.
        /// </summary>
        HourArchiveScalerProfile = 119,
        /// <summary>
        /// Represents a year archive profile object.
        /// </summary>
        [LocalizedDescription(nameof(Resources.YearArchiveProfile), typeof(Resources))]
        YearArchiveProfile = 120,
        /// <summary>
        /// Represents a year archive scaler profile object.
        /// </summary>
        YearArchiveScalerProfile = 121,
        /// <summary>
        /// Represents a n active energy import l1.
        /// </summary>
        [LocalizedDescription(nameof(Resources.ActiveEnergyImportL1), typeof(Resources))]
        ActiveEnergyImportL1 = 122,
        /// <summary>
        /// Represents a n active energy import l2.
        /// </summary>
        [LocalizedDescription(nameof(Resources.ActiveEnergyImportL2), typeof(Resources))]
        ActiveEnergyImportL2 = 123,
        /// <summary>
        /// Represents a n active energy import l3.
        /// </summary>
        [LocalizedDescription(nameof(Resources.ActiveEnergyImportL3), typeof(Resources))]
        ActiveEnergyImportL3 = 124,
        /// <summary>
        /// Represents a summ active energy export t1.
        /// </summary>
        [LocalizedDescription(nameof(Resources.CumulativeActiveEnergyExportT1), typeof(Resources))]
        CumulativeActiveEnergyExportT1 = 125,
        /// <summary>
        /// Represents a summ active energy export t2.
        /// </summary>
        [LocalizedDescription(nameof(Resources.CumulativeActiveEnergyExportT2), typeof(Resources))]
        CumulativeActiveEnergyExportT2 = 126,
        /// <summary>
        /// Represents a summ active energy export t3.
        /// </summary>
        [LocalizedDescription(nameof(Resources.CumulativeActiveEnergyExportT3), typeof(Resources))]
        CumulativeActiveEnergyExportT3 = 127,
        /// <summary>
        /// Represents a summ active energy export t4.
        /// </summary>
        [LocalizedDescription(nameof(Resources.CumulativeActiveEnergyExportT4), typeof(Resources))]
        CumulativeActiveEnergyExportT4 = 128,
        /// <summary>
        /// Represents a summ active energy export t5.
        /// </summary>
        CumulativeActiveEnergyExportT5 = 129,
        /// <summary>
        /// Represents a summ active energy export t6.
        /// </summary>
        CumulativeActiveEnergyExportT6 = 130,
        /// <summary>
        /// Represents a summ active energy export t7.
        /// </summary>
        CumulativeActiveEnergyExportT7 = 131,
        /// <summary>
        /// Represents a summ active energy export t8.
        /// </summary>
        CumulativeActiveEnergyExportT8 = 132,
        /// <summary>
        /// Represents a active energy export l1.
        /// </summary>
        [LocalizedDescription(nameof(Resources.ActiveEnergyExportL1), typeof(Resources))]
        ActiveEnergyExportL1 = 133,
        /// <summary>
        /// Represents a active energy export l2.
        /// </summary>
        [LocalizedDescription(nameof(Resources.ActiveEnergyExportL2), typeof(Resources))]
        ActiveEnergyExportL2 = 134,
        /// <summary>
        /// Represents a active energy export l3.
        /// </summary>
        [LocalizedDescription(nameof(Resources.ActiveEnergyExportL3), typeof(Resources))]
        ActiveEnergyExportL3 = 135,
        /// <summary>
        /// Represents a summ reactive energy import t1.
        /// </summary>
        [LocalizedDescription(nameof(Resources.CumulativeReactiveEnergyImportT1), typeof(Resources))]
        CumulativeReactiveEnergyImportT1 = 136,
        /// <summary>
        /// Represents a summ reactive energy import t2.
        /// </summary>
        [LocalizedDescription(nameof(Resources.CumulativeReactiveEnergyImportT2), typeof(Resources))]
        CumulativeReactiveEnergyImportT2 = 137,
        /// <summary>
        /// Represents a summ reactive energy import t3.
        /// </summary>
        [LocalizedDescription(nameof(Resources.CumulativeReactiveEnergyImportT3), typeof(Resources))]
        CumulativeReactiveEnergyImportT3 = 138,
        /// <summary>
        /// Represents a summ reactive energy import t4.
        /// </summary>
        [LocalizedDescription(nameof(Resources.CumulativeReactiveEnergyImportT4), typeof(Resources))]
        CumulativeReactiveEnergyImportT4 = 139,
        /// <summary>
        /// Represents a summ reactive energy import t5.
        /// </summary>
        CumulativeReactiveEnergyImportT5 = 140,
        /// <summary>
        /// Represents a summ reactive energy import t6.
        /// </summary>
        CumulativeReactiveEnergyImportT6 = 141,
        /// <summary>
        /// Represents a summ reactive energy import t7.
        /// </summary>
        CumulativeReactiveEnergyImportT7 = 142,
        /// <summary>
        /// Represents a summ reactive energy import t8.
        /// </summary>
        CumulativeReactiveEnergyImportT8 = 143,
        /// <summary>
        /// Represents a reactive energy import l1.
        /// </summary>
        [LocalizedDescription(nameof(Resources.ReactiveEnergyImportL1), typeof(Resources))]
        ReactiveEnergyImportL1 = 144,
        /// <summary>
        /// Represents a reactive energy import l2.
        /// </summary>
        [LocalizedDescription(nameof(Resources.ReactiveEnergyImportL2), typeof(Resources))]
        ReactiveEnergyImportL2 = 145,
        /// <summary>
        /// Represents a reactive energy import l3.
        /// </summary>
        [LocalizedDescription(nameof(Resources.ReactiveEnergyImportL3), typeof(Resources))]
        ReactiveEnergyImportL3 = 146,
        /// <summary>
        /// Represents a summ reactive energy export t1.
        /// </summary>
        [LocalizedDescription(nameof(Resources.CumulativeReactiveEnergyExportT1), typeof(Resources))]
        CumulativeReactiveEnergyExportT1 = 147,
        /// <summary>
        /// Represents a summ reactive energy export t2.
        /// </summary>
        [LocalizedDescription(nameof(Resources.CumulativeReactiveEnergyExportT2), typeof(Resources))]
        CumulativeReactiveEnergyExportT2 = 148,
        /// <summary>
        /// Represents a summ reactive energy export t3.
        /// </summary>
        [LocalizedDescription(nameof(Resources.CumulativeReactiveEnergyExportT3), typeof(Resources))]
        CumulativeReactiveEnergyExportT3 = 149,
        /// <summary>
        /// Represents a summ reactive energy export t4.
        /// </summary>
        [LocalizedDescription(nameof(Resources.CumulativeReactiveEnergyExportT4), typeof(Resources))]
        CumulativeReactiveEnergyExportT4 = 150,
        /// <summary>
        /// Represents a summ reactive energy export t5.
        /// </summary>
        CumulativeReactiveEnergyExportT5 = 151,
        /// <summary>
        /// Represents a summ reactive energy export t6.
        /// </summary>
        CumulativeReactiveEnergyExportT6 = 152,
        /// <summary>
        /// Represents a summ reactive energy export t7.
        /// </summary>
        CumulativeReactiveEnergyExportT7 = 153,
        /// <summary>
        /// Represents a summ reactive energy export t8.
        /// </summary>
        CumulativeReactiveEnergyExportT8 = 154,
        /// <summary>
        /// Represents a reactive energy export l1.
        /// </summary>
        [LocalizedDescription(nameof(Resources.ReactiveEnergyExportL1), typeof(Resources))]
        ReactiveEnergyExportL1 = 155,
        /// <summary>
        /// Represents a reactive energy export l2.
        /// </summary>
        [LocalizedDescription(nameof(Resources.ReactiveEnergyExportL2), typeof(Resources))]
        ReactiveEnergyExportL2 = 156,
        /// <summary>
        /// Represents a reactive energy export l3.
        /// </summary>
        [LocalizedDescription(nameof(Resources.ReactiveEnergyExportL3), typeof(Resources))]
        ReactiveEnergyExportL3 = 157,
        /// <summary>
        /// Represents a average voltage phase a.
        /// </summary>
        [LocalizedDescription(nameof(Resources.AverageVoltagePhaseA), typeof(Resources))]
        AverageVoltagePhaseA = 158,
        /// <summary>
        /// Represents a average voltage phase b.
        /// </summary>
        [LocalizedDescription(nameof(Resources.AverageVoltagePhaseB), typeof(Resources))]
        AverageVoltagePhaseB = 159,
        /// <summary>
        /// Represents a average voltage phase c.
        /// </summary>
        [LocalizedDescription(nameof(Resources.AverageVoltagePhaseC), typeof(Resources))]
        AverageVoltagePhaseC = 160,
        /// <summary>
        /// Represents a average linear voltage phase ab.
        /// </summary>
        [LocalizedDescription(nameof(Resources.AverageLinearVoltagePhaseAB), typeof(Resources))]
        AverageLinearVoltagePhaseAB = 161,
        /// <summary>
        /// Represents a average linear voltage phase bc.
        /// </summary>
        [LocalizedDescription(nameof(Resources.AverageLinearVoltagePhaseBC), typeof(Resources))]
        AverageLinearVoltagePhaseBC = 162,
        /// <summary>
        /// Represents a average linear voltage phase ac.
        /// </summary>
        [LocalizedDescription(nameof(Resources.AverageLinearVoltagePhaseAC), typeof(Resources))]
        AverageLinearVoltagePhaseAC = 163,
        /// <summary>
        /// Represents a average positive voltage deviation phase a.
        /// </summary>
        [LocalizedDescription(nameof(Resources.AveragePositiveVoltageDeviationPhaseA), typeof(Resources))]
        AveragePositiveVoltageDeviationPhaseA = 164,
        /// <summary>
        /// Represents a average positive voltage deviation phase b.
        /// </summary>
        [LocalizedDescription(nameof(Resources.AveragePositiveVoltageDeviationPhaseB), typeof(Resources))]
        AveragePositiveVoltageDeviationPhaseB = 165,
        /// <summary>
        /// Represents a average positive voltage deviation phase c.
        /// </summary>
        [LocalizedDescription(nameof(Resources.AveragePositiveVoltageDeviationPhaseC), typeof(Resources))]
        AveragePositiveVoltageDeviationPhaseC = 166,
        /// <summary>
        /// Represents a average negative voltage deviation phase a.
        /// </summary>
        [LocalizedDescription(nameof(Resources.AverageNegativeVoltageDeviationPhaseA), typeof(Resources))]
        AverageNegativeVoltageDeviationPhaseA = 167,
        /// <summary>
        /// Represents a average negative voltage deviation phase b.
        /// </summary>
        [LocalizedDescription(nameof(Resources.AverageNegativeVoltageDeviationPhaseB), typeof(Resources))]
        AverageNegativeVoltageDeviationPhaseB = 168,
        /// <summary>
        /// Represents a average negative voltage deviation phase c.
        /// </summary>
        [LocalizedDescription(nameof(Resources.AverageNegativeVoltageDeviationPhaseC), typeof(Resources))]
        AverageNegativeVoltageDeviationPhaseC = 169,
        /// <summary>
        /// Represents a average amperage phase a.
        /// </summary>
        [LocalizedDescription(nameof(Resources.AverageAmperagePhaseA), typeof(Resources))]
        AverageAmperagePhaseA = 170,
        /// <summary>
        /// Represents a average amperage phase b.
        /// </summary>
        [LocalizedDescription(nameof(Resources.AverageAmperagePhaseB), typeof(Resources))]
        AverageAmperagePhaseB = 171,
        /// <summary>
        /// Represents a average amperage phase c.
        /// </summary>
        [LocalizedDescription(nameof(Resources.AverageAmperagePhaseC), typeof(Resources))]
        AverageAmperagePhaseC = 172,
        /// <summary>
        /// Represents a average active power phase a.
        /// </summary>
        [LocalizedDescription(nameof(Resources.AverageActivePowerPhaseA), typeof(Resources))]
        AverageActivePowerPhaseA = 173,
        /// <summary>
        /// Represents a average active power phase b.
        /// </summary>
        [LocalizedDescription(nameof(Resources.AverageActivePowerPhaseB), typeof(Resources))]
        AverageActivePowerPhaseB = 174,
        /// <summary>
        /// Represents a average active power phase c.
        /// </summary>
        [LocalizedDescription(nameof(Resources.AverageActivePowerPhaseC), typeof(Resources))]
        AverageActivePowerPhaseC = 175,
        /// <summary>
        /// Represents a average reactive power phase a.
        /// </summary>
        [LocalizedDescription(nameof(Resources.AverageReactivePowerPhaseA), typeof(Resources))]
        AverageReactivePowerPhaseA = 176,
        /// <summary>
        /// Represents a average reactive power phase b.
        /// </summary>
        [LocalizedDescription(nameof(Resources.AverageReactivePowerPhaseB), typeof(Resources))]
        AverageReactivePowerPhaseB = 177,
        /// <summary>
        /// Represents a average reactive power phase c.
        /// </summary>
        [LocalizedDescription(nameof(Resources.AverageReactivePowerPhaseC), typeof(Resources))]
        AverageReactivePowerPhaseC = 178,
        /// <summary>
        /// Represents a average full power phase a.
        /// </summary>
        [LocalizedDescription(nameof(Resources.AverageFullPowerPhaseA), typeof(Resources))]
        AverageFullPowerPhaseA = 179,
        /// <summary>
        /// Represents a average full power phase b.
        /// </summary>
        [LocalizedDescription(nameof(Resources.AverageFullPowerPhaseB), typeof(Resources))]
        AverageFullPowerPhaseB = 180,
        /// <summary>
        /// Represents a average full power phase c.
        /// </summary>
        [LocalizedDescription(nameof(Resources.AverageFullPowerPhaseC), typeof(Resources))]
        AverageFullPowerPhaseC = 181,
        /// <summary>
        /// Represents the average K0U value.
        /// </summary>
        [LocalizedDescription(nameof(Resources.AverageK0U), typeof(Resources))]
        AverageK0U = 182,
        /// <summary>
        /// Represents the average K2U value.
        /// </summary>
        [LocalizedDescription(nameof(Resources.AverageK2U), typeof(Resources))]
        AverageK2U = 183,
        /// <summary>
        /// Represents the PQP profile with data logging capabilities.
        /// </summary>
        [LocalizedDescription(nameof(Resources.PqpProfile), typeof(Resources))]
        PqpProfile = 184,
        /// <summary>
        /// Represents the PQP scaler profile for data normalization.
        /// </summary>
        PqpScalerProfile = 185,
        /// <summary>
        /// Represents an index for stem frequency analysis.
        /// </summary>
        StemFrequencyIndexProfile = 186,
        /// <summary>
        /// Represents a profile of stem frequency with data logging capabilities.
        /// </summary>
        StemFrequencyProfile = 187,
        /// <summary>
        /// Represents an index for stem frequency profiling with dedicated object index.
        /// </summary>
        StemFrequencyIndexProfileIndexObject = 188,
        /// <summary>
        /// Represents the day mace profile with data logging capabilities.
        /// </summary>
        DayMaceProfile = 189,
        /// <summary>
        /// Represents the scaler for day mace profile to normalize data.
        /// </summary>
        DayMaceProfileScaler = 190,
        /// <summary>
        /// Represents the week mace profile with data logging capabilities.
        /// </summary>
        WeekMaceProfile = 191,
        /// <summary>
        /// Represents the scaler for week mace profile to normalize data.
        /// </summary>
        WeekMaceProfileScaler = 192,
        /// <summary>
        /// Represents the greatest Pon value for phase A.
        /// </summary>
        GreatestPonA = 193,
        /// <summary>
        /// Represents the greatest Pon value for phase B.
        /// </summary>
        GreatestPonB = 194,
        /// <summary>
        /// Represents the greatest Pon value for phase C.
        /// </summary>
        GreatestPonC = 195,
        /// <summary>
        /// Represents the T2 Pon duration for phase A.
        /// </summary>
        T2PonA = 196,
        /// <summary>
        /// Represents the T2 Pon duration for phase B.
        /// </summary>
        T2PonB = 197,
        /// <summary>
        /// Represents the T2 Pon duration for phase C.
        /// </summary>
        T2PonC = 198,
        /// <summary>
        /// Represents the greatest Oon value for phase A.
        /// </summary>
        GreatestOonA = 199,
        /// <summary>
        /// Represents the greatest Oon value for phase B.
        /// </summary>
        GreatestOonB = 200,
        /// <summary>
        /// Represents the greatest Oon value for phase C.
        /// </summary>
        GreatestOonC = 201,
        /// <summary>
        /// Represents the T2 Oon duration for phase A.
        /// </summary>
        T2OonA = 202,
        /// <summary>
        /// Represents the T2 Oon duration for phase B.
        /// </summary>
        T2OonB = 203,
        /// <summary>
        /// Represents the T2 Oon duration for phase C.
        /// </summary>
        T2OonC = 204,
        /// <summary>
        /// Represents the top K2U value.
        /// </summary>
        TopK2u = 205,
        /// <summary>
        /// Represents the greatest K2U value.
        /// </summary>
        GreatestK2u = 206,
        /// <summary>
        /// Represents the T1 K2U duration.
        /// </summary>
        T1K2u = 207,
        /// <summary>
        /// Represents the T2 K2U duration.
        /// </summary>
        T2K2u = 208,
        /// <summary>
        /// Represents the top K0U value.
        /// </summary>
        TopK0u = 209,
        /// <summary>
        /// Represents the greatest K0U value.
        /// </summary>
        GreatestK0u = 210,
        /// <summary>
        /// Represents the T1 K0U duration.
        /// </summary>
        T1K0u = 211,
        /// <summary>
        /// Represents the T2 K0U duration.
        /// </summary>
        T2K0u = 212,
        /// <summary>
        /// Represents the highest value of frequency deviation.
        /// </summary>
        TopDf = 213,
        /// <summary>
        /// Represents the greatest value of frequency deviation.
        /// </summary>
        GreatestDf = 214,
        /// <summary>
        /// Represents the lowest value of frequency deviation.
        /// </summary>
        DownDf = 215,
        /// <summary>
        /// Represents the least value of frequency deviation.
        /// </summary>
        LowestDf = 216,
        /// <summary>
        /// Represents the T1 frequency deviation duration.
        /// </summary>
        T1Df = 217,
        /// <summary>
        /// Represents the T2 frequency deviation duration.
        /// </summary>
        T2Df = 218,
        /// <summary>
        /// Represents the greatest Kdf value for phase A.
        /// </summary>
        GreatestKdfA = 219,
        /// <summary>
        /// Represents the greatest Kdf value for phase B.
        /// </summary>
        GreatestKdfB = 220,
        /// <summary>
        /// Represents the greatest Kdf value for phase C.
        /// </summary>
        GreatestKdfC = 221,
        /// <summary>
        ///  Represents a harmonic A sum k95.
        /// </summary>
        HarmonicASumK95 = 222,
        /// <summary>
        ///  Represents a harmonic A sum k100.
        /// </summary>
        HarmonicASumK100 = 223,
        /// <summary>
        ///  Represents a harmonic A sum t1.
        /// </summary>
        HarmonicASumT1 = 224,
        /// <summary>
        ///  Represents a harmonic A sum t2.
        /// </summary>
        HarmonicASumT2 = 225,
        /// <summary>
        ///  Represents a harmonic B sum k95.
        /// </summary>
        HarmonicBSumK95 = 226,
        /// <summary>
        ///  Represents a harmonic B sum k100.
        /// </summary>
        HarmonicBSumK100 = 227,
        /// <summary>
        ///  Represents a harmonic B sum t1.
        /// </summary>
        HarmonicBSumT1 = 228,
        /// <summary>
        ///  Represents a harmonic B sum t2.
        /// </summary>
        HarmonicBSumT2 = 229,
        /// <summary>
        ///  Represents a harmonic C sum k95.
        /// </summary>
        HarmonicCSumK95 = 230,
        /// <summary>
        ///  Represents a harmonic C sum k100.
        /// </summary>
        HarmonicCSumK100 = 231,
        /// <summary>
        ///  Represents a harmonic C sum t1.
        /// </summary>
        HarmonicCSumT1 = 232,
        /// <summary>
        ///  Represents a harmonic C sum t2.
        /// </summary>
        HarmonicCSumT2 = 233,
        /// <summary>
        ///  Represents a harmonic A2 koefficent k95.
        /// </summary>
        HarmonicA2K95 = 234,
        /// <summary>
        ///  Represents a harmonic A2 koefficent k100.
        /// </summary>
        HarmonicA2K100 = 235,
        /// <summary>
        ///  Represents a harmonic A2 koefficent t1.
        /// </summary>
        HarmonicA2T1 = 236,
        /// <summary>
        ///  Represents a harmonic A2 koefficent t2.
        /// </summary>
        HarmonicA2T2 = 237,
        /// <summary>
        ///  Represents a harmonic A3 koefficent k95.
        /// </summary>
        HarmonicA3K95 = 238,
        /// <summary>
        ///  Represents a harmonic A3 koefficent k100.
        /// </summary>
        HarmonicA3K100 = 239,
        /// <summary>
        ///  Represents a harmonic A3 koefficent t1.
        /// </summary>
        HarmonicA3T1 = 240,
        /// <summary>
        ///  Represents a harmonic A3 koefficent t2.
        /// </summary>
        HarmonicA3T2 = 241,
        /// <summary>
        ///  Represents a harmonic A4 koefficent k95.
        /// </summary>
        HarmonicA4K95 = 242,
        /// <summary>
        ///  Represents a harmonic A4 koefficent k100.
        /// </summary>
        HarmonicA4K100 = 243,
        /// <summary>
        ///  Represents a harmonic A4 koefficent t1.
        /// </summary>
        HarmonicA4T1 = 244,
        /// <summary>
        ///  Represents a harmonic A4 koefficent t2.
        /// </summary>
        HarmonicA4T2 = 245,
        /// <summary>
        ///  Represents a harmonic A5 koefficent k95.
        /// </summary>
        HarmonicA5K95 = 246,
        /// <summary>
        ///  Represents a harmonic A5 koefficent k100.
        /// </summary>
        HarmonicA5K100 = 247,
        /// <summary>
        ///  Represents a harmonic A5 koefficent t1.
        /// </summary>
        HarmonicA5T1 = 248,
        /// <summary>
        ///  Represents a harmonic A5 koefficent t2.
        /// </summary>
        HarmonicA5T2 = 249,
        /// <summary>
        ///  Represents a harmonic A6 koefficent k95.
        /// </summary>
        HarmonicA6K95 = 250,
        /// <summary>
        ///  Represents a harmonic A6 koefficent k100.
        /// </summary>
        HarmonicA6K100 = 251,
        /// <summary>
        ///  Represents a harmonic A6 koefficent t1.
        /// </summary>
        HarmonicA6T1 = 252,
        /// <summary>
        ///  Represents a harmonic A6 koefficent t2.
        /// </summary>
        HarmonicA6T2 = 253,
        /// <summary>
        ///  Represents a harmonic A7 koefficent k95.
        /// </summary>
        HarmonicA7K95 = 254,
        /// <summary>
        ///  Represents a harmonic A7 koefficent k100.
        /// </summary>
        HarmonicA7K100 = 255,
        /// <summary>
        ///  Represents a harmonic A7 koefficent t1.
        /// </summary>
        HarmonicA7T1 = 256,
        /// <summary>
        ///  Represents a harmonic A7 koefficent t2.
        /// </summary>
        HarmonicA7T2 = 257,
        /// <summary>
        ///  Represents a harmonic A8 koefficent k95.
        /// </summary>
        HarmonicA8K95 = 258,
        /// <summary>
        ///  Represents a harmonic A8 koefficent k100.
        /// </summary>
        HarmonicA8K100 = 259,
        /// <summary>
        ///  Represents a harmonic A8 koefficent t1.
        /// </summary>
        HarmonicA8T1 = 260,
        /// <summary>
        ///  Represents a harmonic A8 koefficent t2.
        /// </summary>
        HarmonicA8T2 = 261,
        /// <summary>
        ///  Represents a harmonic A9 koefficent k95.
        /// </summary>
        HarmonicA9K95 = 262,
        /// <summary>
        ///  Represents a harmonic A9 koefficent k100.
        /// </summary>
        HarmonicA9K100 = 263,
        /// <summary>
        ///  Represents a harmonic A9 koefficent t1.
        /// </summary>
        HarmonicA9T1 = 264,
        /// <summary>
        ///  Represents a harmonic A9 koefficent t2.
        /// </summary>
        HarmonicA9T2 = 265,
        /// <summary>
        ///  Represents a harmonic A10 koefficent k95.
        /// </summary>
        HarmonicA10K95 = 266,
        /// <summary>
        ///  Represents a harmonic A10 koefficent k100.
        /// </summary>
        HarmonicA10K100 = 267,
        /// <summary>
        ///  Represents a harmonic A10 koefficent t1.
        /// </summary>
        HarmonicA10T1 = 268,
        /// <summary>
        ///  Represents a harmonic A10 koefficent t2.
        /// </summary>
        HarmonicA10T2 = 269,
        /// <summary>
        ///  Represents a harmonic A11 koefficent k95.
        /// </summary>
        HarmonicA11K95 = 270,
        /// <summary>
        ///  Represents a harmonic A11 koefficent k100.
        /// </summary>
        HarmonicA11K100 = 271,
        /// <summary>
        ///  Represents a harmonic A11 koefficent t1.
        /// </summary>
        HarmonicA11T1 = 272,
        /// <summary>
        ///  Represents a harmonic A11 koefficent t2.
        /// </summary>
        HarmonicA11T2 = 273,
        /// <summary>
        ///  Represents a harmonic A12 koefficent k95.
        /// </summary>
        HarmonicA12K95 = 274,
        /// <summary>
        ///  Represents a harmonic A12 koefficent k100.
        /// </summary>
        HarmonicA12K100 = 275,
        /// <summary>
        ///  Represents a harmonic A12 koefficent t1.
        /// </summary>
        HarmonicA12T1 = 276,
        /// <summary>
        ///  Represents a harmonic A12 koefficent t2.
        /// </summary>
        HarmonicA12T2 = 277,
        /// <summary>
        ///  Represents a harmonic A13 koefficent k95.
        /// </summary>
        HarmonicA13K95 = 278,
        /// <summary>
        ///  Represents a harmonic A13 koefficent k100.
        /// </summary>
        HarmonicA13K100 = 279,
        /// <summary>
        ///  Represents a harmonic A13 koefficent t1.
        /// </summary>
        HarmonicA13T1 = 280,
        /// <summary>
        ///  Represents a harmonic A13 koefficent t2.
        /// </summary>
        HarmonicA13T2 = 281,
        /// <summary>
        ///  Represents a harmonic A14 koefficent k95.
        /// </summary>
        HarmonicA14K95 = 282,
        /// <summary>
        ///  Represents a harmonic A14 koefficent k100.
        /// </summary>
        HarmonicA14K100 = 283,
        /// <summary>
        ///  Represents a harmonic A14 koefficent t1.
        /// </summary>
        HarmonicA14T1 = 284,
        /// <summary>
        ///  Represents a harmonic A14 koefficent t2.
        /// </summary>
        HarmonicA14T2 = 285,
        /// <summary>
        ///  Represents a harmonic A15 koefficent k95.
        /// </summary>
        HarmonicA15K95 = 286,
        /// <summary>
        ///  Represents a harmonic A15 koefficent k100.
        /// </summary>
        HarmonicA15K100 = 287,
        /// <summary>
        ///  Represents a harmonic A15 koefficent t1.
        /// </summary>
        HarmonicA15T1 = 288,
        /// <summary>
        ///  Represents a harmonic A15 koefficent t2.
        /// </summary>
        HarmonicA15T2 = 289,
        /// <summary>
        ///  Represents a harmonic A16 koefficent k95.
        /// </summary>
        HarmonicA16K95 = 290,
        /// <summary>
        ///  Represents a harmonic A16 koefficent k100.
        /// </summary>
        HarmonicA16K100 = 291,
        /// <summary>
        ///  Represents a harmonic A16 koefficent t1.
        /// </summary>
        HarmonicA16T1 = 292,
        /// <summary>
        ///  Represents a harmonic A16 koefficent t2.
        /// </summary>
        HarmonicA16T2 = 293,
        /// <summary>
        ///  Represents a harmonic A17 koefficent k95.
        /// </summary>
        HarmonicA17K95 = 294,
        /// <summary>
        ///  Represents a harmonic A17 koefficent k100.
        /// </summary>
        HarmonicA17K100 = 295,
        /// <summary>
        ///  Represents a harmonic A17 koefficent t1.
        /// </summary>
        HarmonicA17T1 = 296,
        /// <summary>
        ///  Represents a harmonic A17 koefficent t2.
        /// </summary>
        HarmonicA17T2 = 297,
        /// <summary>
        ///  Represents a harmonic A18 koefficent k95.
        /// </summary>
        HarmonicA18K95 = 298,
        /// <summary>
        ///  Represents a harmonic A18 koefficent k100.
        /// </summary>
        HarmonicA18K100 = 299,
        /// <summary>
        ///  Represents a harmonic A18 koefficent t1.
        /// </summary>
        HarmonicA18T1 = 300,
        /// <summary>
        ///  Represents a harmonic A18 koefficent t2.
        /// </summary>
        HarmonicA18T2 = 301,
        /// <summary>
        ///  Represents a harmonic A19 koefficent k95.
        /// </summary>
        HarmonicA19K95 = 302,
        /// <summary>
        ///  Represents a harmonic A19 koefficent k100.
        /// </summary>
        HarmonicA19K100 = 303,
        /// <summary>
        ///  Represents a harmonic A19 koefficent t1.
        /// </summary>
        HarmonicA19T1 = 304,
        /// <summary>
        ///  Represents a harmonic A19 koefficent t2.
        /// </summary>
        HarmonicA19T2 = 305,
        /// <summary>
        ///  Represents a harmonic A20 koefficent k95.
        /// </summary>
        HarmonicA20K95 = 306,
        /// <summary>
        ///  Represents a harmonic A20 koefficent k100.
        /// </summary>
        HarmonicA20K100 = 307,
        /// <summary>
        ///  Represents a harmonic A20 koefficent t1.
        /// </summary>
        HarmonicA20T1 = 308,
        /// <summary>
        ///  Represents a harmonic A20 koefficent t2.
        /// </summary>
        HarmonicA20T2 = 309,
        /// <summary>
        ///  Represents a harmonic A21 koefficent k95.
        /// </summary>
        HarmonicA21K95 = 310,
        /// <summary>
        ///  Represents a harmonic A21 koefficent k100.
        /// </summary>
        HarmonicA21K100 = 311,
        /// <summary>
        ///  Represents a harmonic A21 koefficent t1.
        /// </summary>
        HarmonicA21T1 = 312,
        /// <summary>
        ///  Represents a harmonic A21 koefficent t2.
        /// </summary>
        HarmonicA21T2 = 313,
        /// <summary>
        ///  Represents a harmonic A22 koefficent k95.
        /// </summary>
        HarmonicA22K95 = 314,
        /// <summary>
        ///  Represents a harmonic A22 koefficent k100.
        /// </summary>
        HarmonicA22K100 = 315,
        /// <summary>
        ///  Represents a harmonic A22 koefficent t1.
        /// </summary>
        HarmonicA22T1 = 316,
        /// <summary>
        ///  Represents a harmonic A22 koefficent t2.
        /// </summary>
        HarmonicA22T2 = 317,
        /// <summary>
        ///  Represents a harmonic A23 koefficent k95.
        /// </summary>
        HarmonicA23K95 = 318,
        /// <summary>
        ///  Represents a harmonic A23 koefficent k100.
        /// </summary>
        HarmonicA23K100 = 319,
        /// <summary>
        ///  Represents a harmonic A23 koefficent t1.
        /// </summary>
        HarmonicA23T1 = 320,
        /// <summary>
        ///  Represents a harmonic A23 koefficent t2.
        /// </summary>
        HarmonicA23T2 = 321,
        /// <summary>
        ///  Represents a harmonic A24 koefficent k95.
        /// </summary>
        HarmonicA24K95 = 322,
        /// <summary>
        ///  Represents a harmonic A24 koefficent k100.
        /// </summary>
        HarmonicA24K100 = 323,
        /// <summary>
        ///  Represents a harmonic A24 koefficent t1.
        /// </summary>
        HarmonicA24T1 = 324,
        /// <summary>
        ///  Represents a harmonic A24 koefficent t2.
        /// </summary>
        HarmonicA24T2 = 325,
        /// <summary>
        ///  Represents a harmonic A25 koefficent k95.
        /// </summary>
        HarmonicA25K95 = 326,
        /// <summary>
        ///  Represents a harmonic A25 koefficent k100.
        /// </summary>
        HarmonicA25K100 = 327,
        /// <summary>
        ///  Represents a harmonic A25 koefficent t1.
        /// </summary>
        HarmonicA25T1 = 328,
        /// <summary>
        ///  Represents a harmonic A25 koefficent t2.
        /// </summary>
        HarmonicA25T2 = 329,
        /// <summary>
        ///  Represents a harmonic A26 koefficent k95.
        /// </summary>
        HarmonicA26K95 = 330,
        /// <summary>
        ///  Represents a harmonic A26 koefficent k100.
        /// </summary>
        HarmonicA26K100 = 331,
        /// <summary>
        ///  Represents a harmonic A26 koefficent t1.
        /// </summary>
        HarmonicA26T1 = 332,
        /// <summary>
        ///  Represents a harmonic A26 koefficent t2.
        /// </summary>
        HarmonicA26T2 = 333,
        /// <summary>
        ///  Represents a harmonic A27 koefficent k95.
        /// </summary>
        HarmonicA27K95 = 334,
        /// <summary>
        ///  Represents a harmonic A27 koefficent k100.
        /// </summary>
        HarmonicA27K100 = 335,
        /// <summary>
        ///  Represents a harmonic A27 koefficent t1.
        /// </summary>
        HarmonicA27T1 = 336,
        /// <summary>
        ///  Represents a harmonic A27 koefficent t2.
        /// </summary>
        HarmonicA27T2 = 337,
        /// <summary>
        ///  Represents a harmonic A28 koefficent k95.
        /// </summary>
        HarmonicA28K95 = 338,
        /// <summary>
        ///  Represents a harmonic A28 koefficent k100.
        /// </summary>
        HarmonicA28K100 = 339,
        /// <summary>
        ///  Represents a harmonic A28 koefficent t1.
        /// </summary>
        HarmonicA28T1 = 340,
        /// <summary>
        ///  Represents a harmonic A28 koefficent t2.
        /// </summary>
        HarmonicA28T2 = 341,
        /// <summary>
        ///  Represents a harmonic A29 koefficent k95.
        /// </summary>
        HarmonicA29K95 = 342,
        /// <summary>
        ///  Represents a harmonic A29 koefficent k100.
        /// </summary>
        HarmonicA29K100 = 343,
        /// <summary>
        ///  Represents a harmonic A29 koefficent t1.
        /// </summary>
        HarmonicA29T1 = 344,
        /// <summary>
        ///  Represents a harmonic A29 koefficent t2.
        /// </summary>
        HarmonicA29T2 = 345,
        /// <summary>
        ///  Represents a harmonic A30 koefficent k95.
        /// </summary>
        HarmonicA30K95 = 346,
        /// <summary>
        ///  Represents a harmonic A30 koefficent k100.
        /// </summary>
        HarmonicA30K100 = 347,
        /// <summary>
        ///  Represents a harmonic A30 koefficent t1.
        /// </summary>
        HarmonicA30T1 = 348,
        /// <summary>
        ///  Represents a harmonic A30 koefficent t2.
        /// </summary>
        HarmonicA30T2 = 349,
        /// <summary>
        ///  Represents a harmonic A31 koefficent k95.
        /// </summary>
        HarmonicA31K95 = 350,
        /// <summary>
        ///  Represents a harmonic A31 koefficent k100.
        /// </summary>
        HarmonicA31K100 = 351,
        /// <summary>
        ///  Represents a harmonic A31 koefficent t1.
        /// </summary>
        HarmonicA31T1 = 352,
        /// <summary>
        ///  Represents a harmonic A31 koefficent t2.
        /// </summary>
        HarmonicA31T2 = 353,
        /// <summary>
        ///  Represents a harmonic A32 koefficent k95.
        /// </summary>
        HarmonicA32K95 = 354,
        /// <summary>
        ///  Represents a harmonic A32 koefficent k100.
        /// </summary>
        HarmonicA32K100 = 355,
        /// <summary>
        ///  Represents a harmonic A32 koefficent t1.
        /// </summary>
        HarmonicA32T1 = 356,
        /// <summary>
        ///  Represents a harmonic A32 koefficent t2.
        /// </summary>
        HarmonicA32T2 = 357,
        /// <summary>
        ///  Represents a harmonic A33 koefficent k95.
        /// </summary>
        HarmonicA33K95 = 358,
        /// <summary>
        ///  Represents a harmonic A33 koefficent k100.
        /// </summary>
        HarmonicA33K100 = 359,
        /// <summary>
        ///  Represents a harmonic A33 koefficent t1.
        /// </summary>
        HarmonicA33T1 = 360,
        /// <summary>
        ///  Represents a harmonic A33 koefficent t2.
        /// </summary>
        HarmonicA33T2 = 361,
        /// <summary>
        ///  Represents a harmonic A34 koefficent k95.
        /// </summary>
        HarmonicA34K95 = 362,
        /// <summary>
        ///  Represents a harmonic A34 koefficent k100.
        /// </summary>
        HarmonicA34K100 = 363,
        /// <summary>
        ///  Represents a harmonic A34 koefficent t1.
        /// </summary>
        HarmonicA34T1 = 364,
        /// <summary>
        ///  Represents a harmonic A34 koefficent t2.
        /// </summary>
        HarmonicA34T2 = 365,
        /// <summary>
        ///  Represents a harmonic A35 koefficent k95.
        /// </summary>
        HarmonicA35K95 = 366,
        /// <summary>
        ///  Represents a harmonic A35 koefficent k100.
        /// </summary>
        HarmonicA35K100 = 367,
        /// <summary>
        ///  Represents a harmonic A35 koefficent t1.
        /// </summary>
        HarmonicA35T1 = 368,
        /// <summary>
        ///  Represents a harmonic A35 koefficent t2.
        /// </summary>
        HarmonicA35T2 = 369,
        /// <summary>
        ///  Represents a harmonic A36 koefficent k95.
        /// </summary>
        HarmonicA36K95 = 370,
        /// <summary>
        ///  Represents a harmonic A36 koefficent k100.
        /// </summary>
        HarmonicA36K100 = 371,
        /// <summary>
        ///  Represents a harmonic A36 koefficent t1.
        /// </summary>
        HarmonicA36T1 = 372,
        /// <summary>
        ///  Represents a harmonic A36 koefficent t2.
        /// </summary>
        HarmonicA36T2 = 373,
        /// <summary>
        ///  Represents a harmonic A37 koefficent k95.
        /// </summary>
        HarmonicA37K95 = 374,
        /// <summary>
        ///  Represents a harmonic A37 koefficent k100.
        /// </summary>
        HarmonicA37K100 = 375,
        /// <summary>
        ///  Represents a harmonic A37 koefficent t1.
        /// </summary>
        HarmonicA37T1 = 376,
        /// <summary>
        ///  Represents a harmonic A37 koefficent t2.
        /// </summary>
        HarmonicA37T2 = 377,
        /// <summary>
        ///  Represents a harmonic A38 koefficent k95.
        /// </summary>
        HarmonicA38K95 = 378,
        /// <summary>
        ///  Represents a harmonic A38 koefficent k100.
        /// </summary>
        HarmonicA38K100 = 379,
        /// <summary>
        ///  Represents a harmonic A38 koefficent t1.
        /// </summary>
        HarmonicA38T1 = 380,
        /// <summary>
        ///  Represents a harmonic A38 koefficent t2.
        /// </summary>
        HarmonicA38T2 = 381,
        /// <summary>
        ///  Represents a harmonic A39 koefficent k95.
        /// </summary>
        HarmonicA39K95 = 382,
        /// <summary>
        ///  Represents a harmonic A39 koefficent k100.
        /// </summary>
        HarmonicA39K100 = 383,
        /// <summary>
        ///  Represents a harmonic A39 koefficent t1.
        /// </summary>
        HarmonicA39T1 = 384,
        /// <summary>
        ///  Represents a harmonic A39 koefficent t2.
        /// </summary>
        HarmonicA39T2 = 385,
        /// <summary>
        ///  Represents a harmonic A40 koefficent k95.
        /// </summary>
        HarmonicA40K95 = 386,
        /// <summary>
        ///  Represents a harmonic A40 koefficent k100.
        /// </summary>
        HarmonicA40K100 = 387,
        /// <summary>
        ///  Represents a harmonic A40 koefficent t1.
        /// </summary>
        HarmonicA40T1 = 388,
        /// <summary>
        ///  Represents a harmonic A40 koefficent t2.
        /// </summary>
        HarmonicA40T2 = 389,
        /// <summary>
        ///  Represents a harmonic B2 koefficent k95.
        /// </summary>
        HarmonicB2K95 = 390,
        /// <summary>
        ///  Represents a harmonic B2 koefficent k100.
        /// </summary>
        HarmonicB2K100 = 391,
        /// <summary>
        ///  Represents a harmonic B2 koefficent t1.
        /// </summary>
        HarmonicB2T1 = 392,
        /// <summary>
        ///  Represents a harmonic B2 koefficent t2.
        /// </summary>
        HarmonicB2T2 = 393,
        /// <summary>
        ///  Represents a harmonic B3 koefficent k95.
        /// </summary>
        HarmonicB3K95 = 394,
        /// <summary>
        ///  Represents a harmonic B3 koefficent k100.
        /// </summary>
        HarmonicB3K100 = 395,
        /// <summary>
        ///  Represents a harmonic B3 koefficent t1.
        /// </summary>
        HarmonicB3T1 = 396,
        /// <summary>
        ///  Represents a harmonic B3 koefficent t2.
        /// </summary>
        HarmonicB3T2 = 397,
        /// <summary>
        ///  Represents a harmonic B4 koefficent k95.
        /// </summary>
        HarmonicB4K95 = 398,
        /// <summary>
        ///  Represents a harmonic B4 koefficent k100.
        /// </summary>
        HarmonicB4K100 = 399,
        /// <summary>
        ///  Represents a harmonic B4 koefficent t1.
        /// </summary>
        HarmonicB4T1 = 400,
        /// <summary>
        ///  Represents a harmonic B4 koefficent t2.
        /// </summary>
        HarmonicB4T2 = 401,
        /// <summary>
        ///  Represents a harmonic B5 koefficent k95.
        /// </summary>
        HarmonicB5K95 = 402,
        /// <summary>
        ///  Represents a harmonic B5 koefficent k100.
        /// </summary>
        HarmonicB5K100 = 403,
        /// <summary>
        ///  Represents a harmonic B5 koefficent t1.
        /// </summary>
        HarmonicB5T1 = 404,
        /// <summary>
        ///  Represents a harmonic B5 koefficent t2.
        /// </summary>
        HarmonicB5T2 = 405,
        /// <summary>
        ///  Represents a harmonic B6 koefficent k95.
        /// </summary>
        HarmonicB6K95 = 406,
        /// <summary>
        ///  Represents a harmonic B6 koefficent k100.
        /// </summary>
        HarmonicB6K100 = 407,
        /// <summary>
        ///  Represents a harmonic B6 koefficent t1.
        /// </summary>
        HarmonicB6T1 = 408,
        /// <summary>
        ///  Represents a harmonic B6 koefficent t2.
        /// </summary>
        HarmonicB6T2 = 409,
        /// <summary>
        ///  Represents a harmonic B7 koefficent k95.
        /// </summary>
        HarmonicB7K95 = 410,
        /// <summary>
        ///  Represents a harmonic B7 koefficent k100.
        /// </summary>
        HarmonicB7K100 = 411,
        /// <summary>
        ///  Represents a harmonic B7 koefficent t1.
        /// </summary>
        HarmonicB7T1 = 412,
        /// <summary>
        ///  Represents a harmonic B7 koefficent t2.
        /// </summary>
        HarmonicB7T2 = 413,
        /// <summary>
        ///  Represents a harmonic B8 koefficent k95.
        /// </summary>
        HarmonicB8K95 = 414,
        /// <summary>
        ///  Represents a harmonic B8 koefficent k100.
        /// </summary>
        HarmonicB8K100 = 415,
        /// <summary>
        ///  Represents a harmonic B8 koefficent t1.
        /// </summary>
        HarmonicB8T1 = 416,
        /// <summary>
        ///  Represents a harmonic B8 koefficent t2.
        /// </summary>
        HarmonicB8T2 = 417,
        /// <summary>
        ///  Represents a harmonic B9 koefficent k95.
        /// </summary>
        HarmonicB9K95 = 418,
        /// <summary>
        ///  Represents a harmonic B9 koefficent k100.
        /// </summary>
        HarmonicB9K100 = 419,
        /// <summary>
        ///  Represents a harmonic B9 koefficent t1.
        /// </summary>
        HarmonicB9T1 = 420,
        /// <summary>
        ///  Represents a harmonic B9 koefficent t2.
        /// </summary>
        HarmonicB9T2 = 421,
        /// <summary>
        ///  Represents a harmonic B10 koefficent k95.
        /// </summary>
        HarmonicB10K95 = 422,
        /// <summary>
        ///  Represents a harmonic B10 koefficent k100.
        /// </summary>
        HarmonicB10K100 = 423,
        /// <summary>
        ///  Represents a harmonic B10 koefficent t1.
        /// </summary>
        HarmonicB10T1 = 424,
        /// <summary>
        ///  Represents a harmonic B10 koefficent t2.
        /// </summary>
        HarmonicB10T2 = 425,
        /// <summary>
        ///  Represents a harmonic B11 koefficent k95.
        /// </summary>
        HarmonicB11K95 = 426,
        /// <summary>
        ///  Represents a harmonic B11 koefficent k100.
        /// </summary>
        HarmonicB11K100 = 427,
        /// <summary>
        ///  Represents a harmonic B11 koefficent t1.
        /// </summary>
        HarmonicB11T1 = 428,
        /// <summary>
        ///  Represents a harmonic B11 koefficent t2.
        /// </summary>
        HarmonicB11T2 = 429,
        /// <summary>
        ///  Represents a harmonic B12 koefficent k95.
        /// </summary>
        HarmonicB12K95 = 430,
        /// <summary>
        ///  Represents a harmonic B12 koefficent k100.
        /// </summary>
        HarmonicB12K100 = 431,
        /// <summary>
        ///  Represents a harmonic B12 koefficent t1.
        /// </summary>
        HarmonicB12T1 = 432,
        /// <summary>
        ///  Represents a harmonic B12 koefficent t2.
        /// </summary>
        HarmonicB12T2 = 433,
        /// <summary>
        ///  Represents a harmonic B13 koefficent k95.
        /// </summary>
        HarmonicB13K95 = 434,
        /// <summary>
        ///  Represents a harmonic B13 koefficent k100.
        /// </summary>
        HarmonicB13K100 = 435,
        /// <summary>
        ///  Represents a harmonic B13 koefficent t1.
        /// </summary>
        HarmonicB13T1 = 436,
        /// <summary>
        ///  Represents a harmonic B13 koefficent t2.
        /// </summary>
        HarmonicB13T2 = 437,
        /// <summary>
        ///  Represents a harmonic B14 koefficent k95.
        /// </summary>
        HarmonicB14K95 = 438,
        /// <summary>
        ///  Represents a harmonic B14 koefficent k100.
        /// </summary>
        HarmonicB14K100 = 439,
        /// <summary>
        ///  Represents a harmonic B14 koefficent t1.
        /// </summary>
        HarmonicB14T1 = 440,
        /// <summary>
        ///  Represents a harmonic B14 koefficent t2.
        /// </summary>
        HarmonicB14T2 = 441,
        /// <summary>
        ///  Represents a harmonic B15 koefficent k95.
        /// </summary>
        HarmonicB15K95 = 442,
        /// <summary>
        ///  Represents a harmonic B15 koefficent k100.
        /// </summary>
        HarmonicB15K100 = 443,
        /// <summary>
        ///  Represents a harmonic B15 koefficent t1.
        /// </summary>
        HarmonicB15T1 = 444,
        /// <summary>
        ///  Represents a harmonic B15 koefficent t2.
        /// </summary>
        HarmonicB15T2 = 445,
        /// <summary>
        ///  Represents a harmonic B16 koefficent k95.
        /// </summary>
        HarmonicB16K95 = 446,
        /// <summary>
        ///  Represents a harmonic B16 koefficent k100.
        /// </summary>
        HarmonicB16K100 = 447,
        /// <summary>
        ///  Represents a harmonic B16 koefficent t1.
        /// </summary>
        HarmonicB16T1 = 448,
        /// <summary>
        ///  Represents a harmonic B16 koefficent t2.
        /// </summary>
        HarmonicB16T2 = 449,
        /// <summary>
        ///  Represents a harmonic B17 koefficent k95.
        /// </summary>
        HarmonicB17K95 = 450,
        /// <summary>
        ///  Represents a harmonic B17 koefficent k100.
        /// </summary>
        HarmonicB17K100 = 451,
        /// <summary>
        ///  Represents a harmonic B17 koefficent t1.
        /// </summary>
        HarmonicB17T1 = 452,
        /// <summary>
        ///  Represents a harmonic B17 koefficent t2.
        /// </summary>
        HarmonicB17T2 = 453,
        /// <summary>
        ///  Represents a harmonic B18 koefficent k95.
        /// </summary>
        HarmonicB18K95 = 454,
        /// <summary>
        ///  Represents a harmonic B18 koefficent k100.
        /// </summary>
        HarmonicB18K100 = 455,
        /// <summary>
        ///  Represents a harmonic B18 koefficent t1.
        /// </summary>
        HarmonicB18T1 = 456,
        /// <summary>
        ///  Represents a harmonic B18 koefficent t2.
        /// </summary>
        HarmonicB18T2 = 457,
        /// <summary>
        ///  Represents a harmonic B19 koefficent k95.
        /// </summary>
        HarmonicB19K95 = 458,
        /// <summary>
        ///  Represents a harmonic B19 koefficent k100.
        /// </summary>
        HarmonicB19K100 = 459,
        /// <summary>
        ///  Represents a harmonic B19 koefficent t1.
        /// </summary>
        HarmonicB19T1 = 460,
        /// <summary>
        ///  Represents a harmonic B19 koefficent t2.
        /// </summary>
        HarmonicB19T2 = 461,
        /// <summary>
        ///  Represents a harmonic B20 koefficent k95.
        /// </summary>
        HarmonicB20K95 = 462,
        /// <summary>
        ///  Represents a harmonic B20 koefficent k100.
        /// </summary>
        HarmonicB20K100 = 463,
        /// <summary>
        ///  Represents a harmonic B20 koefficent t1.
        /// </summary>
        HarmonicB20T1 = 464,
        /// <summary>
        ///  Represents a harmonic B20 koefficent t2.
        /// </summary>
        HarmonicB20T2 = 465,
        /// <summary>
        ///  Represents a harmonic B21 koefficent k95.
        /// </summary>
        HarmonicB21K95 = 466,
        /// <summary>
        ///  Represents a harmonic B21 koefficent k100.
        /// </summary>
        HarmonicB21K100 = 467,
        /// <summary>
        ///  Represents a harmonic B21 koefficent t1.
        /// </summary>
        HarmonicB21T1 = 468,
        /// <summary>
        ///  Represents a harmonic B21 koefficent t2.
        /// </summary>
        HarmonicB21T2 = 469,
        /// <summary>
        ///  Represents a harmonic B22 koefficent k95.
        /// </summary>
        HarmonicB22K95 = 470,
        /// <summary>
        ///  Represents a harmonic B22 koefficent k100.
        /// </summary>
        HarmonicB22K100 = 471,
        /// <summary>
        ///  Represents a harmonic B22 koefficent t1.
        /// </summary>
        HarmonicB22T1 = 472,
        /// <summary>
        ///  Represents a harmonic B22 koefficent t2.
        /// </summary>
        HarmonicB22T2 = 473,
        /// <summary>
        ///  Represents a harmonic B23 koefficent k95.
        /// </summary>
        HarmonicB23K95 = 474,
        /// <summary>
        ///  Represents a harmonic B23 koefficent k100.
        /// </summary>
        HarmonicB23K100 = 475,
        /// <summary>
        ///  Represents a harmonic B23 koefficent t1.
        /// </summary>
        HarmonicB23T1 = 476,
        /// <summary>
        ///  Represents a harmonic B23 koefficent t2.
        /// </summary>
        HarmonicB23T2 = 477,
        /// <summary>
        ///  Represents a harmonic B24 koefficent k95.
        /// </summary>
        HarmonicB24K95 = 478,
        /// <summary>
        ///  Represents a harmonic B24 koefficent k100.
        /// </summary>
        HarmonicB24K100 = 479,
        /// <summary>
        ///  Represents a harmonic B24 koefficent t1.
        /// </summary>
        HarmonicB24T1 = 480,
        /// <summary>
        ///  Represents a harmonic B24 koefficent t2.
        /// </summary>
        HarmonicB24T2 = 481,
        /// <summary>
        ///  Represents a harmonic B25 koefficent k95.
        /// </summary>
        HarmonicB25K95 = 482,
        /// <summary>
        ///  Represents a harmonic B25 koefficent k100.
        /// </summary>
        HarmonicB25K100 = 483,
        /// <summary>
        ///  Represents a harmonic B25 koefficent t1.
        /// </summary>
        HarmonicB25T1 = 484,
        /// <summary>
        ///  Represents a harmonic B25 koefficent t2.
        /// </summary>
        HarmonicB25T2 = 485,
        /// <summary>
        ///  Represents a harmonic B26 koefficent k95.
        /// </summary>
        HarmonicB26K95 = 486,
        /// <summary>
        ///  Represents a harmonic B26 koefficent k100.
        /// </summary>
        HarmonicB26K100 = 487,
        /// <summary>
        ///  Represents a harmonic B26 koefficent t1.
        /// </summary>
        HarmonicB26T1 = 488,
        /// <summary>
        ///  Represents a harmonic B26 koefficent t2.
        /// </summary>
        HarmonicB26T2 = 489,
        /// <summary>
        ///  Represents a harmonic B27 koefficent k95.
        /// </summary>
        HarmonicB27K95 = 490,
        /// <summary>
        ///  Represents a harmonic B27 koefficent k100.
        /// </summary>
        HarmonicB27K100 = 491,
        /// <summary>
        ///  Represents a harmonic B27 koefficent t1.
        /// </summary>
        HarmonicB27T1 = 492,
        /// <summary>
        ///  Represents a harmonic B27 koefficent t2.
        /// </summary>
        HarmonicB27T2 = 493,
        /// <summary>
        ///  Represents a harmonic B28 koefficent k95.
        /// </summary>
        HarmonicB28K95 = 494,
        /// <summary>
        ///  Represents a harmonic B28 koefficent k100.
        /// </summary>
        HarmonicB28K100 = 495,
        /// <summary>
        ///  Represents a harmonic B28 koefficent t1.
        /// </summary>
        HarmonicB28T1 = 496,
        /// <summary>
        ///  Represents a harmonic B28 koefficent t2.
        /// </summary>
        HarmonicB28T2 = 497,
        /// <summary>
        ///  Represents a harmonic B29 koefficent k95.
        /// </summary>
        HarmonicB29K95 = 498,
        /// <summary>
        ///  Represents a harmonic B29 koefficent k100.
        /// </summary>
        HarmonicB29K100 = 499,
        /// <summary>
        ///  Represents a harmonic B29 koefficent t1.
        /// </summary>
        HarmonicB29T1 = 500,
        /// <summary>
        ///  Represents a harmonic B29 koefficent t2.
        /// </summary>
        HarmonicB29T2 = 501,
        /// <summary>
        ///  Represents a harmonic B30 koefficent k95.
        /// </summary>
        HarmonicB30K95 = 502,
        /// <summary>
        ///  Represents a harmonic B30 koefficent k100.
        /// </summary>
        HarmonicB30K100 = 503,
        /// <summary>
        ///  Represents a harmonic B30 koefficent t1.
        /// </summary>
        HarmonicB30T1 = 504,
        /// <summary>
        ///  Represents a harmonic B30 koefficent t2.
        /// </summary>
        HarmonicB30T2 = 505,
        /// <summary>
        ///  Represents a harmonic B31 koefficent k95.
        /// </summary>
        HarmonicB31K95 = 506,
        /// <summary>
        ///  Represents a harmonic B31 koefficent k100.
        /// </summary>
        HarmonicB31K100 = 507,
        /// <summary>
        ///  Represents a harmonic B31 koefficent t1.
        /// </summary>
        HarmonicB31T1 = 508,
        /// <summary>
        ///  Represents a harmonic B31 koefficent t2.
        /// </summary>
        HarmonicB31T2 = 509,
        /// <summary>
        ///  Represents a harmonic B32 koefficent k95.
        /// </summary>
        HarmonicB32K95 = 510,
        /// <summary>
        ///  Represents a harmonic B32 koefficent k100.
        /// </summary>
        HarmonicB32K100 = 511,
        /// <summary>
        ///  Represents a harmonic B32 koefficent t1.
        /// </summary>
        HarmonicB32T1 = 512,
        /// <summary>
        ///  Represents a harmonic B32 koefficent t2.
        /// </summary>
        HarmonicB32T2 = 513,
        /// <summary>
        ///  Represents a harmonic B33 koefficent k95.
        /// </summary>
        HarmonicB33K95 = 514,
        /// <summary>
        ///  Represents a harmonic B33 koefficent k100.
        /// </summary>
        HarmonicB33K100 = 515,
        /// <summary>
        ///  Represents a harmonic B33 koefficent t1.
        /// </summary>
        HarmonicB33T1 = 516,
        /// <summary>
        ///  Represents a harmonic B33 koefficent t2.
        /// </summary>
        HarmonicB33T2 = 517,
        /// <summary>
        ///  Represents a harmonic B34 koefficent k95.
        /// </summary>
        HarmonicB34K95 = 518,
        /// <summary>
        ///  Represents a harmonic B34 koefficent k100.
        /// </summary>
        HarmonicB34K100 = 519,
        /// <summary>
        ///  Represents a harmonic B34 koefficent t1.
        /// </summary>
        HarmonicB34T1 = 520,
        /// <summary>
        ///  Represents a harmonic B34 koefficent t2.
        /// </summary>
        HarmonicB34T2 = 521,
        /// <summary>
        ///  Represents a harmonic B35 koefficent k95.
        /// </summary>
        HarmonicB35K95 = 522,
        /// <summary>
        ///  Represents a harmonic B35 koefficent k100.
        /// </summary>
        HarmonicB35K100 = 523,
        /// <summary>
        ///  Represents a harmonic B35 koefficent t1.
        /// </summary>
        HarmonicB35T1 = 524,
        /// <summary>
        ///  Represents a harmonic B35 koefficent t2.
        /// </summary>
        HarmonicB35T2 = 525,
        /// <summary>
        ///  Represents a harmonic B36 koefficent k95.
        /// </summary>
        HarmonicB36K95 = 526,
        /// <summary>
        ///  Represents a harmonic B36 koefficent k100.
        /// </summary>
        HarmonicB36K100 = 527,
        /// <summary>
        ///  Represents a harmonic B36 koefficent t1.
        /// </summary>
        HarmonicB36T1 = 528,
        /// <summary>
        ///  Represents a harmonic B36 koefficent t2.
        /// </summary>
        HarmonicB36T2 = 529,
        /// <summary>
        ///  Represents a harmonic B37 koefficent k95.
        /// </summary>
        HarmonicB37K95 = 530,
        /// <summary>
        ///  Represents a harmonic B37 koefficent k100.
        /// </summary>
        HarmonicB37K100 = 531,
        /// <summary>
        ///  Represents a harmonic B37 koefficent t1.
        /// </summary>
        HarmonicB37T1 = 532,
        /// <summary>
        ///  Represents a harmonic B37 koefficent t2.
        /// </summary>
        HarmonicB37T2 = 533,
        /// <summary>
        ///  Represents a harmonic B38 koefficent k95.
        /// </summary>
        HarmonicB38K95 = 534,
        /// <summary>
        ///  Represents a harmonic B38 koefficent k100.
        /// </summary>
        HarmonicB38K100 = 535,
        /// <summary>
        ///  Represents a harmonic B38 koefficent t1.
        /// </summary>
        HarmonicB38T1 = 536,
        /// <summary>
        ///  Represents a harmonic B38 koefficent t2.
        /// </summary>
        HarmonicB38T2 = 537,
        /// <summary>
        ///  Represents a harmonic B39 koefficent k95.
        /// </summary>
        HarmonicB39K95 = 538,
        /// <summary>
        ///  Represents a harmonic B39 koefficent k100.
        /// </summary>
        HarmonicB39K100 = 539,
        /// <summary>
        ///  Represents a harmonic B39 koefficent t1.
        /// </summary>
        HarmonicB39T1 = 540,
        /// <summary>
        ///  Represents a harmonic B39 koefficent t2.
        /// </summary>
        HarmonicB39T2 = 541,
        /// <summary>
        ///  Represents a harmonic B40 koefficent k95.
        /// </summary>
        HarmonicB40K95 = 542,
        /// <summary>
        ///  Represents a harmonic B40 koefficent k100.
        /// </summary>
        HarmonicB40K100 = 543,
        /// <summary>
        ///  Represents a harmonic B40 koefficent t1.
        /// </summary>
        HarmonicB40T1 = 544,
        /// <summary>
        ///  Represents a harmonic B40 koefficent t2.
        /// </summary>
        HarmonicB40T2 = 545,
        /// <summary>
        ///  Represents a harmonic C2 koefficent k95.
        /// </summary>
        HarmonicC2K95 = 546,
        /// <summary>
        ///  Represents a harmonic C2 koefficent k100.
        /// </summary>
        HarmonicC2K100 = 547,
        /// <summary>
        ///  Represents a harmonic C2 koefficent t1.
        /// </summary>
        HarmonicC2T1 = 548,
        /// <summary>
        ///  Represents a harmonic C2 koefficent t2.
        /// </summary>
        HarmonicC2T2 = 549,
        /// <summary>
        ///  Represents a harmonic C3 koefficent k95.
        /// </summary>
        HarmonicC3K95 = 550,
        /// <summary>
        ///  Represents a harmonic C3 koefficent k100.
        /// </summary>
        HarmonicC3K100 = 551,
        /// <summary>
        ///  Represents a harmonic C3 koefficent t1.
        /// </summary>
        HarmonicC3T1 = 552,
        /// <summary>
        ///  Represents a harmonic C3 koefficent t2.
        /// </summary>
        HarmonicC3T2 = 553,
        /// <summary>
        ///  Represents a harmonic C4 koefficent k95.
        /// </summary>
        HarmonicC4K95 = 554,
        /// <summary>
        ///  Represents a harmonic C4 koefficent k100.
        /// </summary>
        HarmonicC4K100 = 555,
        /// <summary>
        ///  Represents a harmonic C4 koefficent t1.
        /// </summary>
        HarmonicC4T1 = 556,
        /// <summary>
        ///  Represents a harmonic C4 koefficent t2.
        /// </summary>
        HarmonicC4T2 = 557,
        /// <summary>
        ///  Represents a harmonic C5 koefficent k95.
        /// </summary>
        HarmonicC5K95 = 558,
        /// <summary>
        ///  Represents a harmonic C5 koefficent k100.
        /// </summary>
        HarmonicC5K100 = 559,
        /// <summary>
        ///  Represents a harmonic C5 koefficent t1.
        /// </summary>
        HarmonicC5T1 = 560,
        /// <summary>
        ///  Represents a harmonic C5 koefficent t2.
        /// </summary>
        HarmonicC5T2 = 561,
        /// <summary>
        ///  Represents a harmonic C6 koefficent k95.
        /// </summary>
        HarmonicC6K95 = 562,
        /// <summary>
        ///  Represents a harmonic C6 koefficent k100.
        /// </summary>
        HarmonicC6K100 = 563,
        /// <summary>
        ///  Represents a harmonic C6 koefficent t1.
        /// </summary>
        HarmonicC6T1 = 564,
        /// <summary>
        ///  Represents a harmonic C6 koefficent t2.
        /// </summary>
        HarmonicC6T2 = 565,
        /// <summary>
        ///  Represents a harmonic C7 koefficent k95.
        /// </summary>
        HarmonicC7K95 = 566,
        /// <summary>
        ///  Represents a harmonic C7 koefficent k100.
        /// </summary>
        HarmonicC7K100 = 567,
        /// <summary>
        ///  Represents a harmonic C7 koefficent t1.
        /// </summary>
        HarmonicC7T1 = 568,
        /// <summary>
        ///  Represents a harmonic C7 koefficent t2.
        /// </summary>
        HarmonicC7T2 = 569,
        /// <summary>
        ///  Represents a harmonic C8 koefficent k95.
        /// </summary>
        HarmonicC8K95 = 570,
        /// <summary>
        ///  Represents a harmonic C8 koefficent k100.
        /// </summary>
        HarmonicC8K100 = 571,
        /// <summary>
        ///  Represents a harmonic C8 koefficent t1.
        /// </summary>
        HarmonicC8T1 = 572,
        /// <summary>
        ///  Represents a harmonic C8 koefficent t2.
        /// </summary>
        HarmonicC8T2 = 573,
        /// <summary>
        ///  Represents a harmonic C9 koefficent k95.
        /// </summary>
        HarmonicC9K95 = 574,
        /// <summary>
        ///  Represents a harmonic C9 koefficent k100.
        /// </summary>
        HarmonicC9K100 = 575,
        /// <summary>
        ///  Represents a harmonic C9 koefficent t1.
        /// </summary>
        HarmonicC9T1 = 576,
        /// <summary>
        ///  Represents a harmonic C9 koefficent t2.
        /// </summary>
        HarmonicC9T2 = 577,
        /// <summary>
        ///  Represents a harmonic C10 koefficent k95.
        /// </summary>
        HarmonicC10K95 = 578,
        /// <summary>
        ///  Represents a harmonic C10 koefficent k100.
        /// </summary>
        HarmonicC10K100 = 579,
        /// <summary>
        ///  Represents a harmonic C10 koefficent t1.
        /// </summary>
        HarmonicC10T1 = 580,
        /// <summary>
        ///  Represents a harmonic C10 koefficent t2.
        /// </summary>
        HarmonicC10T2 = 581,
        /// <summary>
        ///  Represents a harmonic C11 koefficent k95.
        /// </summary>
        HarmonicC11K95 = 582,
        /// <summary>
        ///  Represents a harmonic C11 koefficent k100.
        /// </summary>
        HarmonicC11K100 = 583,
        /// <summary>
        ///  Represents a harmonic C11 koefficent t1.
        /// </summary>
        HarmonicC11T1 = 584,
        /// <summary>
        ///  Represents a harmonic C11 koefficent t2.
        /// </summary>
        HarmonicC11T2 = 585,
        /// <summary>
        ///  Represents a harmonic C12 koefficent k95.
        /// </summary>
        HarmonicC12K95 = 586,
        /// <summary>
        ///  Represents a harmonic C12 koefficent k100.
        /// </summary>
        HarmonicC12K100 = 587,
        /// <summary>
        ///  Represents a harmonic C12 koefficent t1.
        /// </summary>
        HarmonicC12T1 = 588,
        /// <summary>
        ///  Represents a harmonic C12 koefficent t2.
        /// </summary>
        HarmonicC12T2 = 589,
        /// <summary>
        ///  Represents a harmonic C13 koefficent k95.
        /// </summary>
        HarmonicC13K95 = 590,
        /// <summary>
        ///  Represents a harmonic C13 koefficent k100.
        /// </summary>
        HarmonicC13K100 = 591,
        /// <summary>
        ///  Represents a harmonic C13 koefficent t1.
        /// </summary>
        HarmonicC13T1 = 592,
        /// <summary>
        ///  Represents a harmonic C13 koefficent t2.
        /// </summary>
        HarmonicC13T2 = 593,
        /// <summary>
        ///  Represents a harmonic C14 koefficent k95.
        /// </summary>
        HarmonicC14K95 = 594,
        /// <summary>
        ///  Represents a harmonic C14 koefficent k100.
        /// </summary>
        HarmonicC14K100 = 595,
        /// <summary>
        ///  Represents a harmonic C14 koefficent t1.
        /// </summary>
        HarmonicC14T1 = 596,
        /// <summary>
        ///  Represents a harmonic C14 koefficent t2.
        /// </summary>
        HarmonicC14T2 = 597,
        /// <summary>
        ///  Represents a harmonic C15 koefficent k95.
        /// </summary>
        HarmonicC15K95 = 598,
        /// <summary>
        ///  Represents a harmonic C15 koefficent k100.
        /// </summary>
        HarmonicC15K100 = 599,
        /// <summary>
        ///  Represents a harmonic C15 koefficent t1.
        /// </summary>
        HarmonicC15T1 = 600,
        /// <summary>
        ///  Represents a harmonic C15 koefficent t2.
        /// </summary>
        HarmonicC15T2 = 601,
        /// <summary>
        ///  Represents a harmonic C16 koefficent k95.
        /// </summary>
        HarmonicC16K95 = 602,
        /// <summary>
        ///  Represents a harmonic C16 koefficent k100.
        /// </summary>
        HarmonicC16K100 = 603,
        /// <summary>
        ///  Represents a harmonic C16 koefficent t1.
        /// </summary>
        HarmonicC16T1 = 604,
        /// <summary>
        ///  Represents a harmonic C16 koefficent t2.
        /// </summary>
        HarmonicC16T2 = 605,
        /// <summary>
        ///  Represents a harmonic C17 koefficent k95.
        /// </summary>
        HarmonicC17K95 = 606,
        /// <summary>
        ///  Represents a harmonic C17 koefficent k100.
        /// </summary>
        HarmonicC17K100 = 607,
        /// <summary>
        ///  Represents a harmonic C17 koefficent t1.
        /// </summary>
        HarmonicC17T1 = 608,
        /// <summary>
        ///  Represents a harmonic C17 koefficent t2.
        /// </summary>
        HarmonicC17T2 = 609,
        /// <summary>
        ///  Represents a harmonic C18 koefficent k95.
        /// </summary>
        HarmonicC18K95 = 610,
        /// <summary>
        ///  Represents a harmonic C18 koefficent k100.
        /// </summary>
        HarmonicC18K100 = 611,
        /// <summary>
        ///  Represents a harmonic C18 koefficent t1.
        /// </summary>
        HarmonicC18T1 = 612,
        /// <summary>
        ///  Represents a harmonic C18 koefficent t2.
        /// </summary>
        HarmonicC18T2 = 613,
        /// <summary>
        ///  Represents a harmonic C19 koefficent k95.
        /// </summary>
        HarmonicC19K95 = 614,
        /// <summary>
        ///  Represents a harmonic C19 koefficent k100.
        /// </summary>
        HarmonicC19K100 = 615,
        /// <summary>
        ///  Represents a harmonic C19 koefficent t1.
        /// </summary>
        HarmonicC19T1 = 616,
        /// <summary>
        ///  Represents a harmonic C19 koefficent t2.
        /// </summary>
        HarmonicC19T2 = 617,
        /// <summary>
        ///  Represents a harmonic C20 koefficent k95.
        /// </summary>
        HarmonicC20K95 = 618,
        /// <summary>
        ///  Represents a harmonic C20 koefficent k100.
        /// </summary>
        HarmonicC20K100 = 619,
        /// <summary>
        ///  Represents a harmonic C20 koefficent t1.
        /// </summary>
        HarmonicC20T1 = 620,
        /// <summary>
        ///  Represents a harmonic C20 koefficent t2.
        /// </summary>
        HarmonicC20T2 = 621,
        /// <summary>
        ///  Represents a harmonic C21 koefficent k95.
        /// </summary>
        HarmonicC21K95 = 622,
        /// <summary>
        ///  Represents a harmonic C21 koefficent k100.
        /// </summary>
        HarmonicC21K100 = 623,
        /// <summary>
        ///  Represents a harmonic C21 koefficent t1.
        /// </summary>
        HarmonicC21T1 = 624,
        /// <summary>
        ///  Represents a harmonic C21 koefficent t2.
        /// </summary>
        HarmonicC21T2 = 625,
        /// <summary>
        ///  Represents a harmonic C22 koefficent k95.
        /// </summary>
        HarmonicC22K95 = 626,
        /// <summary>
        ///  Represents a harmonic C22 koefficent k100.
        /// </summary>
        HarmonicC22K100 = 627,
        /// <summary>
        ///  Represents a harmonic C22 koefficent t1.
        /// </summary>
        HarmonicC22T1 = 628,
        /// <summary>
        ///  Represents a harmonic C22 koefficent t2.
        /// </summary>
        HarmonicC22T2 = 629,
        /// <summary>
        ///  Represents a harmonic C23 koefficent k95.
        /// </summary>
        HarmonicC23K95 = 630,
        /// <summary>
        ///  Represents a harmonic C23 koefficent k100.
        /// </summary>
        HarmonicC23K100 = 631,
        /// <summary>
        ///  Represents a harmonic C23 koefficent t1.
        /// </summary>
        HarmonicC23T1 = 632,
        /// <summary>
        ///  Represents a harmonic C23 koefficent t2.
        /// </summary>
        HarmonicC23T2 = 633,
        /// <summary>
        ///  Represents a harmonic C24 koefficent k95.
        /// </summary>
        HarmonicC24K95 = 634,
        /// <summary>
        ///  Represents a harmonic C24 koefficent k100.
        /// </summary>
        HarmonicC24K100 = 635,
        /// <summary>
        ///  Represents a harmonic C24 koefficent t1.
        /// </summary>
        HarmonicC24T1 = 636,
        /// <summary>
        ///  Represents a harmonic C24 koefficent t2.
        /// </summary>
        HarmonicC24T2 = 637,
        /// <summary>
        ///  Represents a harmonic C25 koefficent k95.
        /// </summary>
        HarmonicC25K95 = 638,
        /// <summary>
        ///  Represents a harmonic C25 koefficent k100.
        /// </summary>
        HarmonicC25K100 = 639,
        /// <summary>
        ///  Represents a harmonic C25 koefficent t1.
        /// </summary>
        HarmonicC25T1 = 640,
        /// <summary>
        ///  Represents a harmonic C25 koefficent t2.
        /// </summary>
        HarmonicC25T2 = 641,
        /// <summary>
        ///  Represents a harmonic C26 koefficent k95.
        /// </summary>
        HarmonicC26K95 = 642,
        /// <summary>
        ///  Represents a harmonic C26 koefficent k100.
        /// </summary>
        HarmonicC26K100 = 643,
        /// <summary>
        ///  Represents a harmonic C26 koefficent t1.
        /// </summary>
        HarmonicC26T1 = 644,
        /// <summary>
        ///  Represents a harmonic C26 koefficent t2.
        /// </summary>
        HarmonicC26T2 = 645,
        /// <summary>
        ///  Represents a harmonic C27 koefficent k95.
        /// </summary>
        HarmonicC27K95 = 646,
        /// <summary>
        ///  Represents a harmonic C27 koefficent k100.
        /// </summary>
        HarmonicC27K100 = 647,
        /// <summary>
        ///  Represents a harmonic C27 koefficent t1.
        /// </summary>
        HarmonicC27T1 = 648,
        /// <summary>
        ///  Represents a harmonic C27 koefficent t2.
        /// </summary>
        HarmonicC27T2 = 649,
        /// <summary>
        ///  Represents a harmonic C28 koefficent k95.
        /// </summary>
        HarmonicC28K95 = 650,
        /// <summary>
        ///  Represents a harmonic C28 koefficent k100.
        /// </summary>
        HarmonicC28K100 = 651,
        /// <summary>
        ///  Represents a harmonic C28 koefficent t1.
        /// </summary>
        HarmonicC28T1 = 652,
        /// <summary>
        ///  Represents a harmonic C28 koefficent t2.
        /// </summary>
        HarmonicC28T2 = 653,
        /// <summary>
        ///  Represents a harmonic C29 koefficent k95.
        /// </summary>
        HarmonicC29K95 = 654,
        /// <summary>
        ///  Represents a harmonic C29 koefficent k100.
        /// </summary>
        HarmonicC29K100 = 655,
        /// <summary>
        ///  Represents a harmonic C29 koefficent t1.
        /// </summary>
        HarmonicC29T1 = 656,
        /// <summary>
        ///  Represents a harmonic C29 koefficent t2.
        /// </summary>
        HarmonicC29T2 = 657,
        /// <summary>
        ///  Represents a harmonic C30 koefficent k95.
        /// </summary>
        HarmonicC30K95 = 658,
        /// <summary>
        ///  Represents a harmonic C30 koefficent k100.
        /// </summary>
        HarmonicC30K100 = 659,
        /// <summary>
        ///  Represents a harmonic C30 koefficent t1.
        /// </summary>
        HarmonicC30T1 = 660,
        /// <summary>
        ///  Represents a harmonic C30 koefficent t2.
        /// </summary>
        HarmonicC30T2 = 661,
        /// <summary>
        ///  Represents a harmonic C31 koefficent k95.
        /// </summary>
        HarmonicC31K95 = 662,
        /// <summary>
        ///  Represents a harmonic C31 koefficent k100.
        /// </summary>
        HarmonicC31K100 = 663,
        /// <summary>
        ///  Represents a harmonic C31 koefficent t1.
        /// </summary>
        HarmonicC31T1 = 664,
        /// <summary>
        ///  Represents a harmonic C31 koefficent t2.
        /// </summary>
        HarmonicC31T2 = 665,
        /// <summary>
        ///  Represents a harmonic C32 koefficent k95.
        /// </summary>
        HarmonicC32K95 = 666,
        /// <summary>
        ///  Represents a harmonic C32 koefficent k100.
        /// </summary>
        HarmonicC32K100 = 667,
        /// <summary>
        ///  Represents a harmonic C32 koefficent t1.
        /// </summary>
        HarmonicC32T1 = 668,
        /// <summary>
        ///  Represents a harmonic C32 koefficent t2.
        /// </summary>
        HarmonicC32T2 = 669,
        /// <summary>
        ///  Represents a harmonic C33 koefficent k95.
        /// </summary>
        HarmonicC33K95 = 670,
        /// <summary>
        ///  Represents a harmonic C33 koefficent k100.
        /// </summary>
        HarmonicC33K100 = 671,
        /// <summary>
        ///  Represents a harmonic C33 koefficent t1.
        /// </summary>
        HarmonicC33T1 = 672,
        /// <summary>
        ///  Represents a harmonic C33 koefficent t2.
        /// </summary>
        HarmonicC33T2 = 673,
        /// <summary>
        ///  Represents a harmonic C34 koefficent k95.
        /// </summary>
        HarmonicC34K95 = 674,
        /// <summary>
        ///  Represents a harmonic C34 koefficent k100.
        /// </summary>
        HarmonicC34K100 = 675,
        /// <summary>
        ///  Represents a harmonic C34 koefficent t1.
        /// </summary>
        HarmonicC34T1 = 676,
        /// <summary>
        ///  Represents a harmonic C34 koefficent t2.
        /// </summary>
        HarmonicC34T2 = 677,
        /// <summary>
        ///  Represents a harmonic C35 koefficent k95.
        /// </summary>
        HarmonicC35K95 = 678,
        /// <summary>
        ///  Represents a harmonic C35 koefficent k100.
        /// </summary>
        HarmonicC35K100 = 679,
        /// <summary>
        ///  Represents a harmonic C35 koefficent t1.
        /// </summary>
        HarmonicC35T1 = 680,
        /// <summary>
        ///  Represents a harmonic C35 koefficent t2.
        /// </summary>
        HarmonicC35T2 = 681,
        /// <summary>
        ///  Represents a harmonic C36 koefficent k95.
        /// </summary>
        HarmonicC36K95 = 682,
        /// <summary>
        ///  Represents a harmonic C36 koefficent k100.
        /// </summary>
        HarmonicC36K100 = 683,
        /// <summary>
        ///  Represents a harmonic C36 koefficent t1.
        /// </summary>
        HarmonicC36T1 = 684,
        /// <summary>
        ///  Represents a harmonic C36 koefficent t2.
        /// </summary>
        HarmonicC36T2 = 685,
        /// <summary>
        ///  Represents a harmonic C37 koefficent k95.
        /// </summary>
        HarmonicC37K95 = 686,
        /// <summary>
        ///  Represents a harmonic C37 koefficent k100.
        /// </summary>
        HarmonicC37K100 = 687,
        /// <summary>
        ///  Represents a harmonic C37 koefficent t1.
        /// </summary>
        HarmonicC37T1 = 688,
        /// <summary>
        ///  Represents a harmonic C37 koefficent t2.
        /// </summary>
        HarmonicC37T2 = 689,
        /// <summary>
        ///  Represents a harmonic C38 koefficent k95.
        /// </summary>
        HarmonicC38K95 = 690,
        /// <summary>
        ///  Represents a harmonic C38 koefficent k100.
        /// </summary>
        HarmonicC38K100 = 691,
        /// <summary>
        ///  Represents a harmonic C38 koefficent t1.
        /// </summary>
        HarmonicC38T1 = 692,
        /// <summary>
        ///  Represents a harmonic C38 koefficent t2.
        /// </summary>
        HarmonicC38T2 = 693,
        /// <summary>
        ///  Represents a harmonic C39 koefficent k95.
        /// </summary>
        HarmonicC39K95 = 694,
        /// <summary>
        ///  Represents a harmonic C39 koefficent k100.
        /// </summary>
        HarmonicC39K100 = 695,
        /// <summary>
        ///  Represents a harmonic C39 koefficent t1.
        /// </summary>
        HarmonicC39T1 = 696,
        /// <summary>
        ///  Represents a harmonic C39 koefficent t2.
        /// </summary>
        HarmonicC39T2 = 697,
        /// <summary>
        ///  Represents a harmonic C40 koefficent k95.
        /// </summary>
        HarmonicC40K95 = 698,
        /// <summary>
        ///  Represents a harmonic C40 koefficent k100.
        /// </summary>
        HarmonicC40K100 = 699,
        /// <summary>
        ///  Represents a harmonic C40 koefficent t1.
        /// </summary>
        HarmonicC40T1 = 700,
        /// <summary>
        ///  Represents a harmonic C40 koefficent t2.
        /// </summary>
        HarmonicC40T2 = 701,
        /// <summary>
        /// Represents the calendar.
        /// </summary>
        Calendar = 702,
        /// <summary>
        /// Represents the special days table.
        /// </summary>
        SpecialDaysTable = 703,
        /// <summary>
        /// Represents the last activation calendar date.
        /// </summary>
        [LocalizedDescription(nameof(Resources.LastCalendarActivationDate), typeof(Resources))]
        LastCalendarActivationDate = 704,
        /// <summary>
        /// Represents the load profile integration period.
        /// </summary>
        LoadProfilePeriod = 705,
        /// <summary>
        /// Represents the second load profile integration period.
        /// </summary>
        SecondLoadProfilePeriod = 706,
        /// <summary>
        /// Represents the archive billing period.
        /// </summary>
        ArchiveBillingPeriod = 707,
        /// <summary>
        /// Represents the metering point data.
        /// </summary>
        MeteringPointData = 708,
        /// <summary>
        /// Represents the sntp setup.
        /// </summary>
        SntpSetup = 709,
        /// <summary>
        /// Represents the sntp attempts.
        /// </summary>
        SntpAttempts = 710,
        /// <summary>
        /// Represents the sntp synchronization time.
        /// </summary>
        SntpSynchronizationTime = 711,
        /// <summary>
        /// Represents the impulse mode.
        /// </summary>
        ImpulseMode = 712,
        /// <summary>
        /// Represents the optop port settings.
        /// </summary>
        OptopPortSettings = 713,
        /// <summary>
        /// Represents the RS1 settings.
        /// </summary>
        Rs1Settings = 714,
        /// <summary>
        /// Represents the RS2 settings.
        /// </summary>
        Rs2Settings = 715,
        /// <summary>
        /// Represents the gsm+GPRS setup.
        /// </summary>
        GsmGprsSetup = 716,
        /// <summary>
        /// Represents the gsm+GPRS communication parameters.
        /// </summary>
        GsmCommunicationParameters = 717,
        /// <summary>
        /// Represents the gsm diagnostic.
        /// </summary>
        GsmDiagnostic = 718,
        /// <summary>
        /// Represents the gsm+GPRS client ip v4 setup.
        /// </summary>
        GsmClientIp4Setup = 719,
        /// <summary>
        /// Represents the gsm+GPRS server ip v4 setup.
        /// </summary>
        GsmServerIp4Setup = 720,
        /// <summary>
        /// Represents the gsm+GPRS client tcp udp setup.
        /// </summary>
        GsmClientTcpUdpSetup = 721,
        /// <summary>
        /// Represents the gsm+GPRS server tcp udp setup.
        /// </summary>
        GsmServerTcpUdpSetup = 722,
        /// <summary>
        /// Represents the gsm+GPRS hdlc setup.
        /// </summary>
        GsmHdlcSettings = 723,
        /// <summary>
        /// Represents the gsm IMEI.
        /// </summary>
        GsmIMEI = 724,
        /// <summary>
        /// Represents the ethernet mac address.
        /// </summary>
        EthernetMac = 725,
        /// <summary>
        /// Represents the ethernet tcp udp setup.
        /// </summary>
        EthernetTcpUdpSetup = 726,
        /// <summary>
        /// Represents the ethernet IP v4 setup.
        /// </summary>
        EthernetIp4Setup = 727,
        /// <summary>
        /// Represents the ethernet socket 1 tcp udp setup.
        /// </summary>
        EthernetSocket1TcpUdpSetup = 728,
        /// <summary>
        /// Represents the ethernet socket 1 IP v4 setup.
        /// </summary>
        EthernetSocket1Ip4Setup = 729,
        /// <summary>
        /// Represents the ethernet socket 2 tcp udp setup.
        /// </summary>
        EthernetSocket2TcpUdpSetup = 730,
        /// <summary>
        /// Represents the ethernet socket 2 IP v4 setup.
        /// </summary>
        EthernetSocket2Ip4Setup = 731,
        /// <summary>
        /// Represents the ethernet hdlc settings.
        /// </summary>
        EthernetHdlcSettings = 732,
        /// <summary>
        /// Represents the ethernet mode.
        /// </summary>
        EthernetMode = 733,
        /// <summary>
        /// Represents the gsm+GPRS second sims setup.
        /// </summary>
        GsmGprsSetupSecondSim = 734,
        /// <summary>
        /// Represents the gsm second sims sms center.
        /// </summary>
        GsmSecondSimSmsCenter = 735,
        /// <summary>
        /// Represents the gsm active sims.
        /// </summary>
        GsmActiveSim = 736,
        /// <summary>
        /// Represents the RS1 timeout.
        /// </summary>
        Rs1Timeout = 737,
        /// <summary>
        /// Represents the RS2 timeout.
        /// </summary>
        Rs2Timeout = 738,
        /// <summary>
        /// Represents the telemetry mode.
        /// </summary>
        TelemetryMode = 739,
        /// <summary>
        /// Represents the output mode.
        /// </summary>
        OutputMode = 740,
        /// <summary>
        /// Represents the protocol manager.
        /// </summary>
        ProtocolManager = 741,
        /// <summary>
        /// Represents the commit permission active export obkect.
        /// </summary>
        CommitPermissionActiveExport = 742,
        /// <summary>
        /// Represents the tg threshold.
        /// </summary>
        TgThreshold = 743,
        /// <summary>
        /// Represents the max amper. threshold.
        /// </summary>
        MaxAmperageThreshold = 744,
        /// <summary>
        /// Represents the matched voltage
        /// </summary>
        MatchedVoltage = 745,
        /// <summary>
        /// Represents the low voltage threshold.
        /// </summary>
        LowVoltageThreshold = 746,
        /// <summary>
        /// Represents the high voltage threshold.
        /// </summary>
        HighVoltageThreshold = 747,
        /// <summary>
        /// Represents the voltage abort threshold.
        /// </summary>
        AbortVoltageThreshold = 748,
        /// <summary>
        /// Represents the zero unsimmetry threshold.
        /// </summary>
        ZeroUnsimmetryThreshold = 749,
        /// <summary>
        /// Represents the reverse unsimmetry threshold.
        /// </summary>
        ReverseUnsimmetryThreshold = 750,
        /// <summary>
        /// Represents the indication switch time.
        /// </summary>
        IndicationSwitchTime = 751,
        /// <summary>
        /// Represents the 1st indication cycle variables.
        /// </summary>
        StemIndicationCycle1 = 752,
        /// <summary>
        /// Represents the 2nd indication cycle variables.
        /// </summary>
        StemIndicationCycle2 = 753,
        /// <summary>
        /// Represents the 3rd indication cycle variables.
        /// </summary>
        StemIndicationCycle3 = 754,
        /// <summary>
        /// Represents the 4th indication cycle variables.
        /// </summary>
        StemIndicationCycle4 = 755,
        /// <summary>
        /// Represents the 5th indication cycle variables.
        /// </summary>
        StemIndicationCycle5 = 756,
        /// <summary>
        /// Represents the LCD mode.
        /// </summary>
        LCDMode = 757,
        /// <summary>
        /// Represents the tamper mode.
        /// </summary>
        TamperMode = 758,
        /// <summary>
        /// Represents the amperage limiter.
        /// </summary>
        [LocalizedDescription(nameof(Resources.AmperageLimiter), typeof(Resources))]
        AmperageLimiter = 759,
        /// <summary>
        /// Represents the register max any phase amperage.
        /// </summary>
        RegisterMaxAnyPhaseCurrent = 760,
        /// <summary>
        /// Represents a power limiter.
        /// </summary>
        [LocalizedDescription(nameof(Resources.PowerLimiter), typeof(Resources))]
        PowerLimiter = 761,
        /// <summary>
        /// Represents a voltage limiter.
        /// </summary>
        [LocalizedDescription(nameof(Resources.VoltageLimiter), typeof(Resources))]
        VoltageLimiter = 762,
        /// <summary>
        /// Represents a magnetic field limiter.
        /// </summary>
        [LocalizedDescription(nameof(Resources.MagneticLimiter), typeof(Resources))]
        MagneticLimiter = 763,
        /// <summary>
        /// Represents a amperage unbalance limiter.
        /// </summary>
        [LocalizedDescription(nameof(Resources.AmperageUnbalanceLimiter), typeof(Resources))]
        AmperageUnbalanceLimiter = 764,
        /// <summary>
        /// Represents a temperature limiter.
        /// </summary>
        [LocalizedDescription(nameof(Resources.TemperatureLimiter), typeof(Resources))]
        TemperatureLimiter = 765,
        /// <summary>
        /// Represents a terminal cover limiter.
        /// </summary>
        [LocalizedDescription(nameof(Resources.TerminalCoverLimiter), typeof(Resources))]
        TerminalCoverLimiter = 766,
        /// <summary>
        /// Represents a device case limiter.
        /// </summary>
        [LocalizedDescription(nameof(Resources.DeviceCaseLimiter), typeof(Resources))]
        DeviceCaseLimiter = 767,
        /// <summary>
        /// Represents a energy billing period limiter.
        /// </summary>
        [LocalizedDescription(nameof(Resources.EnergyBillingPeriodLimiter), typeof(Resources))]
        EnergyBillingPeriodLimiter = 768,
        /// <summary>
        /// Represents a current presence event in absence of voltage limiter.
        /// </summary>
        [LocalizedDescription(nameof(Resources.CurrentPresenceEventInAbsenceOfVoltageLimiter), typeof(Resources))]
        CurrentPresenceEventInAbsenceOfVoltageLimiter = 769,
        /// <summary>
        /// Represents the register max any phase voltagе.
        /// </summary>
        RegisterMaxAnyPhaseVoltage = 770,
        /// <summary>
        /// Represents the register sum power.
        /// </summary>
        RegisterSumPower = 771,
        /// <summary>
        /// Represents the transformation resistance.
        /// </summary>
        TransformationResistance = 772,
        /// <summary>
        /// Represents the line resistance.
        /// </summary>
        LineResistance = 773,
        /// <summary>
        /// Represents the transformation losses.
        /// </summary>
        TransformationLosses = 774,
        /// <summary>
        /// Represents the line losses.
        /// </summary>
        LineLosses = 775,
        /// <summary>
        /// Represents the association logical name for reader.
        /// </summary>
        AssociationLogicalNameReader = 776,
        /// <summary>
        /// Represents the association logical name for configurator.
        /// </summary>
        AssociationLogicalNameConfigurator = 777,
        /// <summary>
        /// Represents the transformation coefficent of amperage extended.
        /// </summary>
        TransformationCoefficentAmperageExtended = 778,
        /// <summary>
        /// Represents the transformation coefficnet of voltage extended.
        /// </summary>
        TransformationCoefficentVoltageExtended = 779,

        #region Harmonic A

        /// <summary>
        /// Represents the harmonic2 ku phase A.
        /// </summary>
        Harmonic2KuPhaseA = 780,
        /// <summary>
        /// Represents the harmonic3 ku phase A.
        /// </summary>
        Harmonic3KuPhaseA = 781,
        /// <summary>
        /// Represents the harmonic4 ku phase A.
        /// </summary>
        Harmonic4KuPhaseA = 782,
        /// <summary>
        /// Represents the harmonic5 ku phase A.
        /// </summary>
        Harmonic5KuPhaseA = 783,
        /// <summary>
        /// Represents the harmonic6 ku phase A.
        /// </summary>
        Harmonic6KuPhaseA = 784,
        /// <summary>
        /// Represents the harmonic7 ku phase A.
        /// </summary>
        Harmonic7KuPhaseA = 785,
        /// <summary>
        /// Represents the harmonic8 ku phase A.
        /// </summary>
        Harmonic8KuPhaseA = 786,
        /// <summary>
        /// Represents the harmonic9 ku phase A.
        /// </summary>
        Harmonic9KuPhaseA = 787,
        /// <summary>
        /// Represents the harmonic10 ku phase A.
        /// </summary>
        Harmonic10KuPhaseA = 788,
        /// <summary>
        /// Represents the harmonic11 ku phase A.
        /// </summary>
        Harmonic11KuPhaseA = 789,
        /// <summary>
        /// Represents the harmonic12 ku phase A.
        /// </summary>
        Harmonic12KuPhaseA = 790,
        /// <summary>
        /// Represents the harmonic13 ku phase A.
        /// </summary>
        Harmonic13KuPhaseA = 791,
        /// <summary>
        /// Represents the harmonic14 ku phase A.
        /// </summary>
        Harmonic14KuPhaseA = 792,
        /// <summary>
        /// Represents the harmonic15 ku phase A.
        /// </summary>
        Harmonic15KuPhaseA = 793,
        /// <summary>
        /// Represents the harmonic16 ku phase A.
        /// </summary>
        Harmonic16KuPhaseA = 794,
        /// <summary>
        /// Represents the harmonic17 ku phase A.
        /// </summary>
        Harmonic17KuPhaseA = 795,
        /// <summary>
        /// Represents the harmonic18 ku phase A.
        /// </summary>
        Harmonic18KuPhaseA = 796,
        /// <summary>
        /// Represents the harmonic19 ku phase A.
        /// </summary>
        Harmonic19KuPhaseA = 797,
        /// <summary>
        /// Represents the harmonic20 ku phase A.
        /// </summary>
        Harmonic20KuPhaseA = 798,
        /// <summary>
        /// Represents the harmonic21 ku phase A.
        /// </summary>
        Harmonic21KuPhaseA = 799,
        /// <summary>
        /// Represents the harmonic22 ku phase A.
        /// </summary>
        Harmonic22KuPhaseA = 800,
        /// <summary>
        /// Represents the harmonic23 ku phase A.
        /// </summary>
        Harmonic23KuPhaseA = 801,
        /// <summary>
        /// Represents the harmonic24 ku phase A.
        /// </summary>
        Harmonic24KuPhaseA = 802,
        /// <summary>
        /// Represents the harmonic25 ku phase A.
        /// </summary>
        Harmonic25KuPhaseA = 803,
        /// <summary>
        /// Represents the harmonic26 ku phase A.
        /// </summary>
        Harmonic26KuPhaseA = 804,
        /// <summary>
        /// Represents the harmonic27 ku phase A.
        /// </summary>
        Harmonic27KuPhaseA = 805,
        /// <summary>
        /// Represents the harmonic28 ku phase A.
        /// </summary>
        Harmonic28KuPhaseA = 806,
        /// <summary>
        /// Represents the harmonic29 ku phase A.
        /// </summary>
        Harmonic29KuPhaseA = 807,
        /// <summary>
        /// Represents the harmonic30 ku phase A.
        /// </summary>
        Harmonic30KuPhaseA = 808,
        /// <summary>
        /// Represents the harmonic31 ku phase A.
        /// </summary>
        Harmonic31KuPhaseA = 809,
        /// <summary>
        /// Represents the harmonic32 ku phase A.
        /// </summary>
        Harmonic32KuPhaseA = 810,
        /// <summary>
        /// Represents the harmonic33 ku phase A.
        /// </summary>
        Harmonic33KuPhaseA = 811,
        /// <summary>
        /// Represents the harmonic34 ku phase A.
        /// </summary>
        Harmonic34KuPhaseA = 812,
        /// <summary>
        /// Represents the harmonic35 ku phase A.
        /// </summary>
        Harmonic35KuPhaseA = 813,
        /// <summary>
        /// Represents the harmonic36 ku phase A.
        /// </summary>
        Harmonic36KuPhaseA = 814,
        /// <summary>
        /// Represents the harmonic37 ku phase A.
        /// </summary>
        Harmonic37KuPhaseA = 815,
        /// <summary>
        /// Represents the harmonic38 ku phase A.
        /// </summary>
        Harmonic38KuPhaseA = 816,
        /// <summary>
        /// Represents the harmonic39 ku phase A.
        /// </summary>
        Harmonic39KuPhaseA = 817,
        /// <summary>
        /// Represents the harmonic40 ku phase A.
        /// </summary>
        Harmonic40KuPhaseA = 818,
        #endregion
        #region Harmonic B
        /// <summary>
        /// Represents the harmonic2 ku phase B.
        /// </summary>
        Harmonic2KuPhaseB = 819,
        /// <summary>
        /// Represents the harmonic3 ku phase B.
        /// </summary>
        Harmonic3KuPhaseB = 820,
        /// <summary>
        /// Represents the harmonic4 ku phase B.
        /// </summary>
        Harmonic4KuPhaseB = 821,
        /// <summary>
        /// Represents the harmonic5 ku phase B.
        /// </summary>
        Harmonic5KuPhaseB = 822,
        /// <summary>
        /// Represents the harmonic6 ku phase B.
        /// </summary>
        Harmonic6KuPhaseB = 823,
        /// <summary>
        /// Represents the harmonic7 ku phase B.
        /// </summary>
        Harmonic7KuPhaseB = 824,
        /// <summary>
        /// Represents the harmonic8 ku phase B.
        /// </summary>
        Harmonic8KuPhaseB = 825,
        /// <summary>
        /// Represents the harmonic9 ku phase B.
        /// </summary>
        Harmonic9KuPhaseB = 826,
        /// <summary>
        /// Represents the harmonic10 ku phase B.
        /// </summary>
        Harmonic10KuPhaseB = 827,
        /// <summary>
        /// Represents the harmonic11 ku phase B.
        /// </summary>
        Harmonic11KuPhaseB = 828,
        /// <summary>
        /// Represents the harmonic12 ku phase B.
        /// </summary>
        Harmonic12KuPhaseB = 829,
        /// <summary>
        /// Represents the harmonic13 ku phase B.
        /// </summary>
        Harmonic13KuPhaseB = 830,
        /// <summary>
        /// Represents the harmonic14 ku phase B.
        /// </summary>
        Harmonic14KuPhaseB = 831,
        /// <summary>
        /// Represents the harmonic15 ku phase B.
        /// </summary>
        Harmonic15KuPhaseB = 832,
        /// <summary>
        /// Represents the harmonic16 ku phase B.
        /// </summary>
        Harmonic16KuPhaseB = 833,
        /// <summary>
        /// Represents the harmonic17 ku phase B.
        /// </summary>
        Harmonic17KuPhaseB = 834,
        /// <summary>
        /// Represents the harmonic18 ku phase B.
        /// </summary>
        Harmonic18KuPhaseB = 835,
        /// <summary>
        /// Represents the harmonic19 ku phase B.
        /// </summary>
        Harmonic19KuPhaseB = 836,
        /// <summary>
        /// Represents the harmonic20 ku phase B.
        /// </summary>
        Harmonic20KuPhaseB = 837,
        /// <summary>
        /// Represents the harmonic21 ku phase B.
        /// </summary>
        Harmonic21KuPhaseB = 838,
        /// <summary>
        /// Represents the harmonic22 ku phase B.
        /// </summary>
        Harmonic22KuPhaseB = 839,
        /// <summary>
        /// Represents the harmonic23 ku phase B.
        /// </summary>
        Harmonic23KuPhaseB = 840,
        /// <summary>
        /// Represents the harmonic24 ku phase B.
        /// </summary>
        Harmonic24KuPhaseB = 841,
        /// <summary>
        /// Represents the harmonic25 ku phase B.
        /// </summary>
        Harmonic25KuPhaseB = 842,
        /// <summary>
        /// Represents the harmonic26 ku phase B.
        /// </summary>
        Harmonic26KuPhaseB = 843,
        /// <summary>
        /// Represents the harmonic27 ku phase B.
        /// </summary>
        Harmonic27KuPhaseB = 844,
        /// <summary>
        /// Represents the harmonic28 ku phase B.
        /// </summary>
        Harmonic28KuPhaseB = 845,
        /// <summary>
        /// Represents the harmonic29 ku phase B.
        /// </summary>
        Harmonic29KuPhaseB = 846,
        /// <summary>
        /// Represents the harmonic30 ku phase B.
        /// </summary>
        Harmonic30KuPhaseB = 847,
        /// <summary>
        /// Represents the harmonic31 ku phase B.
        /// </summary>
        Harmonic31KuPhaseB = 848,
        /// <summary>
        /// Represents the harmonic32 ku phase B.
        /// </summary>
        Harmonic32KuPhaseB = 849,
        /// <summary>
        /// Represents the harmonic33 ku phase B.
        /// </summary>
        Harmonic33KuPhaseB = 850,
        /// <summary>
        /// Represents the harmonic34 ku phase B.
        /// </summary>
        Harmonic34KuPhaseB = 851,
        /// <summary>
        /// Represents the harmonic35 ku phase B.
        /// </summary>
        Harmonic35KuPhaseB = 852,
        /// <summary>
        /// Represents the harmonic36 ku phase B.
        /// </summary>
        Harmonic36KuPhaseB = 853,
        /// <summary>
        /// Represents the harmonic37 ku phase B.
        /// </summary>
        Harmonic37KuPhaseB = 854,
        /// <summary>
        /// Represents the harmonic38 ku phase B.
        /// </summary>
        Harmonic38KuPhaseB = 855,
        /// <summary>
        /// Represents the harmonic39 ku phase B.
        /// </summary>
        Harmonic39KuPhaseB = 856,
        /// <summary>
        /// Represents the harmonic40 ku phase B.
        /// </summary>
        Harmonic40KuPhaseB = 857,
        #endregion
        #region Harmonic C
        /// <summary>
        /// Represents the harmonic2 ku phase C.
        /// </summary>
        Harmonic2KuPhaseC = 858,
        /// <summary>
        /// Represents the harmonic3 ku phase C.
        /// </summary>
        Harmonic3KuPhaseC = 859,
        /// <summary>
        /// Represents the harmonic4 ku phase C.
        /// </summary>
        Harmonic4KuPhaseC = 860,
        /// <summary>
        /// Represents the harmonic5 ku phase C.
        /// </summary>
        Harmonic5KuPhaseC = 861,
        /// <summary>
        /// Represents the harmonic6 ku phase C.
        /// </summary>
        Harmonic6KuPhaseC = 862,
        /// <summary>
        /// Represents the harmonic7 ku phase C.
        /// </summary>
        Harmonic7KuPhaseC = 863,
        /// <summary>
        /// Represents the harmonic8 ku phase C.
        /// </summary>
        Harmonic8KuPhaseC = 864,
        /// <summary>
        /// Represents the harmonic9 ku phase C.
        /// </summary>
        Harmonic9KuPhaseC = 865,
        /// <summary>
        /// Represents the harmonic10 ku phase C.
        /// </summary>
        Harmonic10KuPhaseC = 866,
        /// <summary>
        /// Represents the harmonic11 ku phase C.
        /// </summary>
        Harmonic11KuPhaseC = 867,
        /// <summary>
        /// Represents the harmonic12 ku phase C.
        /// </summary>
        Harmonic12KuPhaseC = 868,
        /// <summary>
        /// Represents the harmonic13 ku phase C.
        /// </summary>
        Harmonic13KuPhaseC = 869,
        /// <summary>
        /// Represents the harmonic14 ku phase C.
        /// </summary>
        Harmonic14KuPhaseC = 870,
        /// <summary>
        /// Represents the harmonic15 ku phase C.
        /// </summary>
        Harmonic15KuPhaseC = 871,
        /// <summary>
        /// Represents the harmonic16 ku phase C.
        /// </summary>
        Harmonic16KuPhaseC = 872,
        /// <summary>
        /// Represents the harmonic17 ku phase C.
        /// </summary>
        Harmonic17KuPhaseC = 873,
        /// <summary>
        /// Represents the harmonic18 ku phase C.
        /// </summary>
        Harmonic18KuPhaseC = 874,
        /// <summary>
        /// Represents the harmonic19 ku phase C.
        /// </summary>
        Harmonic19KuPhaseC = 875,
        /// <summary>
        /// Represents the harmonic20 ku phase C.
        /// </summary>
        Harmonic20KuPhaseC = 876,
        /// <summary>
        /// Represents the harmonic21 ku phase C.
        /// </summary>
        Harmonic21KuPhaseC = 877,
        /// <summary>
        /// Represents the harmonic22 ku phase C.
        /// </summary>
        Harmonic22KuPhaseC = 878,
        /// <summary>
        /// Represents the harmonic23 ku phase C.
        /// </summary>
        Harmonic23KuPhaseC = 879,
        /// <summary>
        /// Represents the harmonic24 ku phase C.
        /// </summary>
        Harmonic24KuPhaseC = 880,
        /// <summary>
        /// Represents the harmonic25 ku phase C.
        /// </summary>
        Harmonic25KuPhaseC = 881,
        /// <summary>
        /// Represents the harmonic26 ku phase C.
        /// </summary>
        Harmonic26KuPhaseC = 882,
        /// <summary>
        /// Represents the harmonic27 ku phase C.
        /// </summary>
        Harmonic27KuPhaseC = 883,
        /// <summary>
        /// Represents the harmonic28 ku phase C.
        /// </summary>
        Harmonic28KuPhaseC = 884,
        /// <summary>
        /// Represents the harmonic29 ku phase C.
        /// </summary>
        Harmonic29KuPhaseC = 885,
        /// <summary>
        /// Represents the harmonic30 ku phase C.
        /// </summary>
        Harmonic30KuPhaseC = 886,
        /// <summary>
        /// Represents the harmonic31 ku phase C.
        /// </summary>
        Harmonic31KuPhaseC = 887,
        /// <summary>
        /// Represents the harmonic32 ku phase C.
        /// </summary>
        Harmonic32KuPhaseC = 888,
        /// <summary>
        /// Represents the harmonic33 ku phase C.
        /// </summary>
        Harmonic33KuPhaseC = 889,
        /// <summary>
        /// Represents the harmonic34 ku phase C.
        /// </summary>
        Harmonic34KuPhaseC = 890,
        /// <summary>
        /// Represents the harmonic35 ku phase C.
        /// </summary>
        Harmonic35KuPhaseC = 891,
        /// <summary>
        /// Represents the harmonic36 ku phase C.
        /// </summary>
        Harmonic36KuPhaseC = 892,
        /// <summary>
        /// Represents the harmonic37 ku phase C.
        /// </summary>
        Harmonic37KuPhaseC = 893,
        /// <summary>
        /// Represents the harmonic38 ku phase C.
        /// </summary>
        Harmonic38KuPhaseC = 894,
        /// <summary>
        /// Represents the harmonic39 ku phase C.
        /// </summary>
        Harmonic39KuPhaseC = 895,
        /// <summary>
        /// Represents the harmonic40 ku phase C.
        /// </summary>
        Harmonic40KuPhaseC = 896,
        #endregion
        /// <summary>
        /// Represents  the harmonic profile.
        /// </summary>
        HarmonicProfile = 897,
        /// <summary>
        /// Represents  the harmonic profile scaler.
        /// </summary>
        HarmonicProfileScaler = 898,
        /// <summary>
        /// Represents the zero unsimmetry coefficient.
        /// </summary>
        ZeroUnsimmetryCoefficient = 899,
        /// <summary>
        /// Represents the reverse unsimmetry coefficient.
        /// </summary>
        ReverseUnsimmetryCoefficient = 900,
        /// <summary>
        /// Represents the short flicker phase A.
        /// </summary>
        ShortFlickerPhaseA = 901,
        /// <summary>
        /// Represents the short flicker phase B.
        /// </summary>
        ShortFlickerPhaseB = 902,
        /// <summary>
        /// Represents the short flicker phase C.
        /// </summary>
        ShortFlickerPhaseC = 903,
        /// <summary>
        /// Represents the positive deviation phase A.
        /// </summary>
        PositiveDeviationPhaseA = 904,
        /// <summary>
        /// Represents the positive deviation phase B.
        /// </summary>
        PositiveDeviationPhaseB = 905,
        /// <summary>
        /// Represents the positive deviation phase C.
        /// </summary>
        PositiveDeviationPhaseC = 906,
        /// <summary>
        /// Represents the negative deviation phase A.
        /// </summary>
        NegativeDeviationPhaseA = 907,
        /// <summary>
        /// Represents the negative deviation phase B.
        /// </summary>
        NegativeDeviationPhaseB = 908,
        /// <summary>
        /// Represents the negative deviation phase C.
        /// </summary>
        NegativeDeviationPhaseC = 909,
        /// <summary>
        /// The current reactive
        /// </summary>
        CurrentReactive = 910,
        /// <summary>
        /// Represents the current duration.
        /// </summary>
        CurrentDuration = 911,
        /// <summary>
        /// Represents the current day zone
        /// </summary>
        CurrentDayZone = 912,
        /// <summary>
        /// Represents the high zone duration
        /// </summary>
        HighZoneDuration = 913,
        /// <summary>
        /// Represents the low zone duration
        /// </summary>
        LowZoneDuration = 914,
        /// <summary>
        /// Represents the low zone max value
        /// </summary>
        LowZoneMaxValue = 915,
        /// <summary>
        /// Represents the high zone max value
        /// </summary>
        HighZoneMaxValue = 916,
        /// <summary>
        /// Represents the day zone calendar
        /// </summary>
        DayZoneCalendar = 917,
        /// <summary>
        /// Represents the high power zone thereshold
        /// </summary>
        HighPowerZoneThereshold = 918,
        /// <summary>
        /// Represents the low power zone thereshold
        /// </summary>
        LowPowerZoneThereshold = 919,

        /// <summary>
        /// Represents the magnetic field counter.
        /// </summary>
        [LocalizedDescription(nameof(Resources.MagneticFieldCounter), typeof(Resources))]
        MagneticFieldCounter = 920,
        /// <summary>
        /// Represents the meter openings counter.
        /// </summary>
        [LocalizedDescription(nameof(Resources.MeterOpeningsCounter), typeof(Resources))]
        MeterOpeningsCounter = 921,
        /// <summary>
        /// Represents the cover openings counter.
        /// </summary>
        [LocalizedDescription(nameof(Resources.CoverOpeningsCounter), typeof(Resources))]
        CoverOpeningsCounter = 922,
        /// <summary>
        /// Represents the configuration counter.
        /// </summary>
        [LocalizedDescription(nameof(Resources.ConfigurationCounter), typeof(Resources))]
        ConfigurationCounter = 923,
        /// <summary>
        /// Represents the voltage control counter.
        /// </summary>
        [LocalizedDescription(nameof(Resources.VoltageControlCounter), typeof(Resources))]
        VoltageControlCounter = 924,
        /// <summary>
        /// Represents the voltage out counter.
        /// </summary>
        [LocalizedDescription(nameof(Resources.VoltageOutCounter), typeof(Resources))]
        VoltageOutCounter = 925,
        /// <summary>
        /// Represents the voltage out 20 percent counter.
        /// </summary>
        [LocalizedDescription(nameof(Resources.VoltageOut20PercentCounter), typeof(Resources))]
        VoltageOut20PercentCounter = 926,
        /// <summary>
        /// Represents the energy reset counter.
        /// </summary>
        [LocalizedDescription(nameof(Resources.EnergyResetCounter), typeof(Resources))]
        EnergyResetCounter = 927,
        /// <summary>
        /// Represents the meter open duration.
        /// </summary>
        [LocalizedDescription(nameof(Resources.MeterOpenDuration), typeof(Resources))]
        MeterOpenDuration = 928,
        /// <summary>
        /// Represents the cover openings duration.
        /// </summary>
        [LocalizedDescription(nameof(Resources.CoverOpeningsDuration), typeof(Resources))]
        CoverOpeningsDuration = 929,
        /// <summary>
        /// Represents the meter full open duration.
        /// </summary>
        [LocalizedDescription(nameof(Resources.MeterFullOpenDuration), typeof(Resources))]
        MeterFullOpenDuration = 930,
        /// <summary>
        /// Represents the full cover openings duration.
        /// </summary>
        [LocalizedDescription(nameof(Resources.FullCoverOpeningsDuration), typeof(Resources))]
        FullCoverOpeningsDuration = 931,
        /// <summary>
        /// Represents the last magnetic duration.
        /// </summary>
        [LocalizedDescription(nameof(Resources.LastMagneticDuration), typeof(Resources))]
        LastMagneticDuration = 932,
        /// <summary>
        /// Represents the full magnetic duration.
        /// </summary>
        [LocalizedDescription(nameof(Resources.FullMagneticDuration), typeof(Resources))]
        FullMagneticDuration = 933,
        /// <summary>
        /// Represents the last voltage out duration.
        /// </summary>
        [LocalizedDescription(nameof(Resources.LastVoltageOutDuration), typeof(Resources))]
        LastVoltageOutDuration = 934,
        /// <summary>
        /// Represents the voltage out total duration.
        /// </summary>
        [LocalizedDescription(nameof(Resources.VoltageOutTotalDuration), typeof(Resources))]
        VoltageOutTotalDuration = 935,
        /// <summary>
        /// Represents the voltage out 20 total duration.
        /// </summary>
        [LocalizedDescription(nameof(Resources.VoltageOut20TotalDuration), typeof(Resources))]
        VoltageOut20TotalDuration = 936,
        /// <summary>
        /// Represents the voltage out 20 last duration.
        /// </summary>
        [LocalizedDescription(nameof(Resources.VoltageOut20LastDuration), typeof(Resources))]
        VoltageOut20LastDuration = 937,
        /// <summary>
        /// Represents the configuration date.
        /// </summary>
        [LocalizedDescription(nameof(Resources.ConfigurationDate), typeof(Resources))]
        ConfigurationDate = 938,
        /// <summary>
        /// Represents the calibration date.
        /// </summary>
        [LocalizedDescription(nameof(Resources.CalibrationDate), typeof(Resources))]
        CalibrationDate = 939,
        /// <summary>
        /// Represents the time set data.
        /// </summary>
        [LocalizedDescription(nameof(Resources.TimeSetDate), typeof(Resources))]
        TimeSetDate = 940,
        /// <summary>
        /// Represents the body open date.
        /// </summary>
        [LocalizedDescription(nameof(Resources.BodyOpenDate), typeof(Resources))]
        BodyOpenDate = 941,
        /// <summary>
        /// Represents the magnetich date.
        /// </summary>
        [LocalizedDescription(nameof(Resources.MagnecticDate), typeof(Resources))]
        MagnecticDate = 942,
        /// <summary>
        /// Represents the cover open date.
        /// </summary>
        [LocalizedDescription(nameof(Resources.CoverOpenDate), typeof(Resources))]
        CoverOpenDate = 943,
        /// <summary>
        /// Represents the software update date.
        /// </summary>
        [LocalizedDescription(nameof(Resources.SoftwareUpdateDate), typeof(Resources))]
        SoftwareUpdateDate = 944,
        /// <summary>
        /// Represents the last voltage out date.
        /// </summary>
        [LocalizedDescription(nameof(Resources.LastVoltageOutDate), typeof(Resources))]
        LastVoltageOutDate = 945,
        /// <summary>
        /// Represents the last voltage 20 percent out date.
        /// </summary>
        [LocalizedDescription(nameof(Resources.LastVoltageOut20PercentDate), typeof(Resources))]
        LastVoltageOut20PercentDate = 946,
        /// <summary>
        /// Represents the last energy reset date.
        /// </summary>
        [LocalizedDescription(nameof(Resources.LastEnergyResetDate), typeof(Resources))]
        LastEnergyResetDate = 947,
        /// <summary>
        /// Represents the firmware name.
        /// </summary>
        [LocalizedDescription(nameof(Resources.FirmwareName), typeof(Resources))]
        FirmwareName = 948,
        /// <summary>
        /// Represents the firmware verifying status.
        /// </summary>
        FirmwareVerifyingStatus = 949,
        /// <summary>
        /// Represents the pu image transfer.
        /// </summary>
        PuImageTransfer = 950,
        /// <summary>
        /// Represents the mi image transfer.
        /// </summary>
        MiImageTransfer = 951,
        /// <summary>
        /// Represents the telemetry profile.
        /// </summary>
        TelemetryProfile = 952,
        /// <summary>
        /// Represents the telemetry scaler profile.
        /// </summary>
        TelemetryScalerProfile = 953,
        /// <summary>
        /// Represents the current connection security setup.
        /// </summary>
        CurrentConnectionSecuritySetup = 954,
        /// <summary>
        /// Represents the battery voltage.
        /// </summary>
        BatteryVoltage = 955,
        /// <summary>
        /// Represents the current readings reset table.
        /// </summary>
        CurrentReadingsResetTable = 956,
        /// <summary>
        /// Represents the angle direction.
        /// </summary>
        AngleDirection = 957,
        /// <summary>
        /// Represents the maximum active power phase A object.
        /// </summary>
        [LocalizedDescription(nameof(Resources.MaximumActivePowerPhaseA), typeof(Resources))]
        MaximumActivePowerPhaseA = 958,
        /// <summary>
        /// Represents the maximum active power phase B object.
        /// </summary>
        [LocalizedDescription(nameof(Resources.MaximumActivePowerPhaseB), typeof(Resources))]
        MaximumActivePowerPhaseB = 959,
        /// <summary>
        /// Represents the maximum active power phase C object.
        /// </summary>
        [LocalizedDescription(nameof(Resources.MaximumActivePowerPhaseC), typeof(Resources))]
        MaximumActivePowerPhaseC = 960,
        /// <summary>
        /// Represents the maximum active power any phase object.
        /// </summary>
        [LocalizedDescription(nameof(Resources.MaximumActivePowerAnyPhase), typeof(Resources))]
        MaximumActivePowerAnyPhase = 961,
        /// <summary>
        /// Represents the active power for period object.
        /// </summary>
        [LocalizedDescription(nameof(Resources.ActivePowerForPeriod), typeof(Resources))]
        ActivePowerForPeriod = 962,
        /// <summary>
        /// Represents the gateway timeout object.
        /// </summary>
        GatewayTimeout = 963,
        /// <summary>
        /// Represents the gateway type object.
        /// </summary>
        GatewayType = 964,
        /// <summary>
        /// Represents the gateway connection status object.
        /// </summary>
        GatewayConnectionStatus = 965,
        /// <summary>
        /// Represents the gateway script table object.
        /// </summary>
        GatewayTypeScriptTable = 966,
        /// <summary>
        /// Represents the IEC absolute voltage threshold object.
        /// </summary>
        IECAbsoluteVoltageThreshold = 967,
        /// <summary>
        /// Represents the IEC absolute amperage threshold object.
        /// </summary>
        IECAbsoluteAmperageThreshold = 968,
        /// <summary>
        /// Represents the IEC absolute frequency threshold object.
        /// </summary>
        IECAbsoluteFrequencyThreshold = 969,
        /// <summary>
        /// Represents the IEC absolute active power threshold.
        /// </summary>
        IECAbsoluteActivePowerThreshold = 970,
        /// <summary>
        /// Represents the IEC absolute reactive power threshold.
        /// </summary>
        IECAbsoluteReactivePowerThreshold = 971,
        /// <summary>
        /// Represents the IEC absolute full power threshold.
        /// </summary>
        IECAbsoluteFullPowerThreshold = 972,
        /// <summary>
        /// Represents the IEC relative voltage threshold object.
        /// </summary>
        IECRelativeVoltageThreshold = 973,
        /// <summary>
        /// Represents the IEC relative amperage threshold object.
        /// </summary>
        IECRelativeAmperageThreshold = 974,
        /// <summary>
        /// Represents the IEC relative frequency threshold object.
        /// </summary>
        IECRelativeFrequencyThreshold = 975,
        /// <summary>
        /// Represents the IEC relative active power threshold object.
        /// </summary>
        IECRelativeActivePowerThreshold = 976,
        /// <summary>
        /// Represents the IEC relative reactive power threshold object.
        /// </summary>
        IECRelativeReactivePowerThreshold = 977,
        /// <summary>
        /// Represents the IEC relative full power threshold object.
        /// </summary>
        IECRelativeFullPowerThreshold = 978,
        /// <summary>
        /// Represents the IEC transformation coefficient applied object.
        /// </summary>
        IECTransformationCoefficientApplied = 979,
        /// <summary>
        /// Represents the IEC timezone settings object.
        /// </summary>
        IECTimezoneSettings = 980,
        /// <summary>
        /// Represents the push setup.
        /// </summary>
        PushSetup = 981,
        /// <summary>
        /// Represents the push state.
        /// </summary>
        PushState = 982,
        /// <summary>
        /// Represents the region object.
        /// </summary>
        Region = 983,
        /// <summary>
        /// Represents the meter type object.
        /// </summary>
        [LocalizedDescription(nameof(Resources.MeterType), typeof(Resources))]
        MainMeterType = 984,
        /// <summary>
        /// Represents long flicker phase A object.
        /// </summary>
        LongFlickerPhaseA = 985,
        /// <summary>
        /// Represents long flicker phase B object.
        /// </summary>
        LongFlickerPhaseB = 986,
        /// <summary>
        /// Represents long flicker phase C object.
        /// </summary>
        LongFlickerPhaseC = 987,
        /// <summary>
        /// Represents automatic switch on count object.
        /// </summary>
        AutomaticSwitchOnCount = 988,
        /// <summary>
        /// Represents apply transformation rations by meter object.
        /// </summary>
        [LocalizedDescription(nameof(Resources.ApplyTransformationRatiosByMeter), typeof(Resources))]
        ApplyTransformationRatiosByMeter = 989,
        /// <summary>
        /// Represents the meter power state object.
        /// </summary>
        [LocalizedDescription(nameof(Resources.MeterPowerState), typeof(Resources))]
        MeterPowerState = 990,
        /// <summary>
        /// Represents the meter status object.
        /// </summary>
        [LocalizedDescription(nameof(Resources.MeterStatus), typeof(Resources))]
        MeterStatus = 991,
        /// <summary>
        /// Represents harmonic sum Ku phase A object.
        /// </summary>
        HarmonicSumKuPhaseA = 992,
        /// <summary>
        /// Represents harmonic sum Ku phase B object.
        /// </summary>
        HarmonicSumKuPhaseB = 993,
        /// <summary>
        /// Represents harmonic sum Ku phase C object.
        /// </summary>
        HarmonicSumKuPhaseC = 994,
        /// <summary>
        /// Represents the frequency deviation object.
        /// </summary>
        FrequencyDeviation = 995,
        /// <summary>
        /// Represents the load profile status object.
        /// </summary>
        LoadProfileStatus = 996,
        /// <summary>
        /// Represents the virtual month profile object.
        /// </summary>
        VirtualMonthProfile = 100_000,
        /// <summary>
        /// Represents the software version mi object.
        /// </summary>
        [LocalizedDescription(nameof(Resources.SoftwareVersionMi), typeof(Resources))]
        SoftwareVersionMi = 100_001,
        /// <summary>
        /// Represents the virtual current values with scaler objetc.
        /// </summary>
        VirtualCurrentValuesWithScaler = 100_002,
        /// <summary>
        /// Represents the virtual load archive profile with scaler object.
        /// </summary>
        [LocalizedDescription(nameof(Resources.LoadArchiveProfile), typeof(Resources))]
        VirtualLoadArchiveProfileWithScaler = 100_003,
        /// <summary>
        /// Represents the virtual second load archive profile with scaler object.
        /// </summary>
        [LocalizedDescription(nameof(Resources.SecondLoadArchiveProfile), typeof(Resources))]
        VirtualSecondLoadArchiveProfileWithScaler = 100_004,
        /// <summary>
        /// Represents the virtual day archive profile with scaler object.
        /// </summary>
        [LocalizedDescription(nameof(Resources.DayArchiveProfile), typeof(Resources))]
        VirtualDayArchiveProfileWithScaler = 100_005,
        /// <summary>
        /// Represents the virtual month archive profile with scaler object.
        /// </summary>
        [LocalizedDescription(nameof(Resources.MonthArchiveProfile), typeof(Resources))]
        VirtualMonthArchiveProfileWithScaler = 100_006,
        /// <summary>
        /// Represents the virtual hour archive profile with scaler object.
        /// </summary>
        [LocalizedDescription(nameof(Resources.HourArchiveProfile), typeof(Resources))]
        VirtualHourArchiveProfileWithScaler = 100_007,
        /// <summary>
        /// Represents the virtual year archive profile with scaler object.
        /// </summary>
        [LocalizedDescription(nameof(Resources.YearArchiveProfile), typeof(Resources))]
        VirtualYearArchiveProfileWithScaler = 100_008,
        /// <summary>
        /// Represents the virtual pqp profile with scaler object.
        /// </summary>
        [LocalizedDescription(nameof(Resources.PqpProfile), typeof(Resources))]
        VirtualPqpProfileWithScaler = 100_009,
        /// <summary>
        /// Represents the virtual stem frequency profile with index object.
        /// </summary>
        [LocalizedDescription(nameof(Resources.StemFrequencyProfile), typeof(Resources))]
        VirtualStemFrequencyProfileWithIndex = 100_010,
        /// <summary>
        /// Represents the virtual week mace profile with scaler object.
        /// </summary>
        VirtualWeekMaceProfileWithScaler = 100_011,
        /// <summary>
        /// Represents the virtual day mace profile with scaler object.
        /// </summary>
        VirtualDayMaceProfileWithScaler = 100_012,
        /// <summary>
        /// Represents the virtual harmonic profile with scaler object.
        /// </summary>
        VirtualHarmonicProfileWithScaler = 100_013,
        /// <summary>
        /// Represents the virtual telemetry profile with scaler object.
        /// </summary>
        VirtualTelemetryProfileWithScaler = 1_000_014,
        /// <summary>
        /// Represents the driver software version object.
        /// </summary>
        DriverSoftwareVersion = 100_015
    }
}

/*
 * Holds the display and configuration defaults a user interface needs for one meter model: which
 * SpodesObject values to show and how they are grouped, how archives and event profiles are laid
 * out, which relay and indication modes may be offered, and how many digits to display.
 * LoadStemDefaults fills every property with fixed values; until it runs or a caller assigns them,
 * each property is null. GetAccuracy reads ObjectsDisplayAccuracy and falls back to 6 digits.
 * GetDescription turns resource key names, such as the values in ImpulseModes, into localized
 * text, or into a bracketed key when no text exists.
 */
using System.Collections.Generic;
using System.Resources;
using Dlms.Client.DlmsObjectModels;
using Dlms.InteractionLevel;
using Dlms.InteractionLevel.DlmsObjectModels;
using Dlms.InteractionLevel.DlmsObjectModels.Enums.DisconnectControl;
using Dlms.InteractionLevel.DlmsObjectModels.Enums.EventProfiles;
using Dlms.InteractionLevel.DlmsObjectModels.Types;
using Dlms.InteractionLevel.DriverSystem.Services.Models.Indication;

namespace Dlms.DriverSystem
{
    /// <summary>
    /// A mutable set of public auto-properties with no constructor logic, so a new instance starts
    /// with every property null. Every reader must either call LoadStemDefaults first or cope with
    /// null. Nothing here is synchronized, and LoadStemDefaults assigns the properties one after
    /// another. A thread reading during that call can therefore see a mix of new values and older
    /// or null ones, so the call should finish before others read.
    /// </summary>
    public class UIModels
    {
        #region Load device defaults

        /// <summary>
        /// Text name of the loaded firmware profile. LoadStemDefaults sets it to a literal string
        /// rather than to a resource key name, unlike the values stored in ImpulseModes, so it is
        /// not meant to go through GetDescription.
        /// </summary>
        public string FirmwareName { get; set; }
        /// <summary>
        /// Ordered list of objects for the passport view. LoadStemDefaults puts Clock first and
        /// SpodesVersion last, fifteen entries in all. Each call assigns a new array rather than
        /// editing the old one, so a caller that kept the previous reference keeps the previous
        /// list.
        /// </summary>
        public SpodesObject[] PassportInformationObjects { get; set; }
        /// <summary>
        /// Relay options for the model. LoadStemDefaults fills only AvailableModes, so any other
        /// RelaySettings member keeps whatever its own type initializes it to.
        /// </summary>
        public RelaySettings RelaySettings { get; set; }
        /// <summary>
        /// Live-measurement objects split into arrays for phases A, B and C, a sum group and an
        /// other group. After LoadStemDefaults the three phase arrays have the same length and
        /// order. A view can therefore pair entry i across the phases.
        /// </summary>
        public NetworkParametersObjects NetworkParametersObjects { get; set; }
        /// <summary>
        /// Optional per-object digit count, read in this class only through GetAccuracy. A null map
        /// and an absent key are treated alike and both give 6. The map is therefore needed only
        /// for objects whose count should differ from 6 or be pinned explicitly. LoadStemDefaults
        /// creates a new map holding the three phase voltages.
        /// </summary>
        public Dictionary<SpodesObject, int> ObjectsDisplayAccuracy { get; set; }
        /// <summary>
        /// Event profile layout: for each profile, a map from a numeric event code to an event enum
        /// value, plus lists of which profiles are available and which are resettable. The code
        /// ranges set by LoadStemDefaults are not contiguous, and several restart at 128 after a
        /// low block. Events must therefore be found by looking up their code, never by position in
        /// a map.
        /// </summary>
        public EventProfilesModels EventProfilesModels { get; set; }
        /// <summary>
        /// Per-archive object lists: Items holds the objects of that archive and BarCharts a subset
        /// of them. ScalerPatch, where set, gives a scaler and unit per object. In LoadStemDefaults
        /// every BarCharts entry also appears in that archive's Items. The day, month and hour
        /// archives share an identical 14-item list. The year archive uses tariffs T1 to T4 plus L1
        /// to L3 values, 34 items. The PQP and frequency archives have empty BarCharts and are
        /// absent from ResettableArchives.
        /// </summary>
        public ArchivesSettings ArchivesSettings { get; set; }
        /// <summary>
        /// Maps a byte mode number to the name of a resource string, not to display text, so the
        /// value has to be passed to GetDescription to get text. LoadStemDefaults fills modes 1 to
        /// 5. There is no entry for 0 or for any byte above 5.
        /// </summary>
        public Dictionary<byte, string> ImpulseModes { get; set; }
        /// <summary>
        /// Indication modes that may be offered, kept in the order LoadStemDefaults lists them.
        /// Like the other arrays it is null on a fresh instance, and each LoadStemDefaults call
        /// replaces it with a new array.
        /// </summary>
        public IndicationMode[] AvailableIndicationModes { get; set; }
        /// <summary>
        /// Nullable cap on indication modes, null on an instance where LoadStemDefaults has not
        /// run. As a byte it ranges from 0 to 255. Nothing in this class checks it against the
        /// length of AvailableIndicationModes.
        /// </summary>
        public byte? MaxIndicationModeCount { get; set; }

        /// <summary>
        /// Returns the digit count to display for an object, consulting only
        /// ObjectsDisplayAccuracy. For example, after LoadStemDefaults, VoltageA gives 6 from the
        /// map and Frequency, which has no entry, gives 6 from the fallback. On a fresh instance
        /// every object gives 6 because the map is null.
        /// </summary>
        public int GetAccuracy(SpodesObject spodesObject)
        {
            // The null check comes first so the method works before LoadStemDefaults has run;
            // without it, ContainsKey would throw NullReferenceException on a fresh instance. The
            // && short-circuits, so ContainsKey is never called on a null map.
            if (ObjectsDisplayAccuracy != null && ObjectsDisplayAccuracy.ContainsKey(spodesObject))
            {
                // Returns the stored count with no range check, so a negative or very large value
                // assigned by a caller reaches the display side unchanged.
                return ObjectsDisplayAccuracy[spodesObject];
            }

            // The same fallback serves both a null map and an absent key. So 6 is the effective
            // default digit count for every object that ObjectsDisplayAccuracy does not list.
            return 6;
        }

        /// <summary>
        /// Looks up a key in the resources of the Resources class and returns its text, or the key
        /// wrapped in double square brackets when nothing usable comes back. GetString(string)
        /// resolves against the calling thread's current UI culture, so the same key can give
        /// different text on threads with different cultures. The values in ImpulseModes are
        /// produced with nameof, so they match the resource property names this lookup expects.
        /// </summary>
        public string GetDescription(string key)
        {
            // A new ResourceManager is built on every call, tied to typeof(Resources). GetString
            // returns null for a key the resources do not hold. It throws ArgumentNullException
            // for a null key, so a null key never reaches the bracketed fallback.
            string description = new ResourceManager(typeof(Resources)).GetString(key);
            // IsNullOrEmpty treats an absent resource (null) and a resource whose text is empty
            // the same way, so both fall through to the bracketed form.
            if (!string.IsNullOrEmpty(description))
                return description;
            // Example: if the key "StemImpulse1" has stored text, that text is returned; an
            // unknown key "Abc" returns "[[Abc]]". The brackets keep an unresolved key readable
            // instead of leaving an empty label.
            return $"[[{key}]]";
        }

        /// <summary>
        /// Replaces every property of this instance with fixed defaults: ten assignments, each
        /// creating new arrays, maps and settings objects. Repeated calls never share instances
        /// with earlier ones, and edits a caller made to the old objects are lost. No assignment
        /// reads another property, so their order does not matter to this class. After ImpulseModes
        /// it builds ArchivesSettings with eight archives plus ResettableArchives. The load archive
        /// lists LoadProfileStatus, which the second load archive lacks. The PQP ScalerPatch gives
        /// AverageK0U and AverageK2U a scaler of -2 in percent, so under DLMS scaler rules a raw
        /// 125 reads as 1.25 percent.
        /// </summary>
        public void LoadStemDefaults()
        {
            // A literal rather than a resource key name. It contains non-ASCII letters, so the
            // source file's encoding must be preserved for the text to stay intact.
            FirmwareName = "FWM_СТЭМ-300";
            // Fifteen objects in display order, from Clock to SpodesVersion.
            // SpodesObject.FirmwareName here is an object value and is distinct from the
            // FirmwareName string property assigned just above.
            PassportInformationObjects = new[]
            {
                    SpodesObject.Clock,
                    SpodesObject.MeterSerial,
                    SpodesObject.MeterType,
                    SpodesObject.ProductionDate,
                    SpodesObject.Producer,
                    SpodesObject.MetrologicalSoftwareVersion,
                    SpodesObject.SoftwareVersion,
                    SpodesObject.SoftwareVersionMi,
                    SpodesObject.CurrentTariff,
                    SpodesObject.Crc,
                    SpodesObject.TransformationCoefficentAmperage,
                    SpodesObject.TransformationCoefficentVoltage,
                    SpodesObject.ApplyTransformationRatiosByMeter,
                    SpodesObject.FirmwareName,
                    SpodesObject.SpodesVersion
            };

            // Each value is produced with nameof, so it equals the property name of a Resources
            // entry. Renaming or removing that entry breaks the build rather than showing a
            // "[[...]]" label at run time. Keys run consecutively from 1 to 5, and a new mode
            // needs both a key here and a matching resource.
            ImpulseModes = new Dictionary<byte, string>
            {
                { 1, nameof(Resources.StemImpulse1) },
                { 2, nameof(Resources.StemImpulse2) },
                { 3, nameof(Resources.StemImpulse3) },
                { 4, nameof(Resources.StemImpulse4) },
                { 5, nameof(Resources.StemImpulse5) }
            };

            //ArchivesSettings
            ArchivesSettings = new ArchivesSettings
            {
                LoadProfileArchive = new ArchiveSettings
                {
                    Items = new[] {
                            SpodesObject.Clock,
                            SpodesObject.Worktime,
                            SpodesObject.StemArchiveVoltageA,
                            SpodesObject.StemArchiveVoltageB,
                            SpodesObject.StemArchiveVoltageC,
                            SpodesObject.ActiveEnergyImport,
                            SpodesObject.ActiveEnergyExport,
                            SpodesObject.ReactiveEnergyImport,
                            SpodesObject.ReactiveEnergyExport,
                            SpodesObject.MaxActiveEnergyImport,
                            SpodesObject.MaxActiveEnergyExport,
                            SpodesObject.MaxReactiveEnergyImport,
                            SpodesObject.MaxReactiveEnergyExport,
                            SpodesObject.Temperature,
                            SpodesObject.LoadProfileStatus
                        },
                    BarCharts = new[] {
                        SpodesObject.StemArchiveVoltageA,
                        SpodesObject.StemArchiveVoltageB,
                        SpodesObject.StemArchiveVoltageC,
                        SpodesObject.ActiveEnergyImport,
                        SpodesObject.ActiveEnergyExport,
                        SpodesObject.ReactiveEnergyImport,
                        SpodesObject.ReactiveEnergyExport
                    }
                },
                SecondLoadProfileArchive = new ArchiveSettings
                {
                    Items = new[] {
                            SpodesObject.Clock,
                            SpodesObject.Worktime,
                            SpodesObject.StemArchiveVoltageA,
                            SpodesObject.StemArchiveVoltageB,
                            SpodesObject.StemArchiveVoltageC,
                            SpodesObject.ActiveEnergyImport,
                            SpodesObject.ActiveEnergyExport,
                            SpodesObject.ReactiveEnergyImport,
                            SpodesObject.ReactiveEnergyExport,
                            SpodesObject.MaxActiveEnergyImport,
                            SpodesObject.MaxActiveEnergyExport,
                            SpodesObject.MaxReactiveEnergyImport,
                            SpodesObject.MaxReactiveEnergyExport,
                            SpodesObject.Temperature
                        },
                    BarCharts = new[] {
                        SpodesObject.StemArchiveVoltageA,
                        SpodesObject.StemArchiveVoltageB,
                        SpodesObject.StemArchiveVoltageC,
                        SpodesObject.ActiveEnergyImport,
                        SpodesObject.ActiveEnergyExport,
                        SpodesObject.ReactiveEnergyImport,
                        SpodesObject.ReactiveEnergyExport
                    }
                },
                DayProfileArchive = new ArchiveSettings
                {
                    Items = new[] {
                            SpodesObject.Clock,
                            SpodesObject.Worktime,
                            SpodesObject.CumulativeActiveEnergyImportT1,
                            SpodesObject.CumulativeActiveEnergyImportT2,
                            SpodesObject.CumulativeActiveEnergyImportT3,
                            SpodesObject.CumulativeActiveEnergyImportT4,
                            SpodesObject.CumulativeActiveEnergyImportT5,
                            SpodesObject.CumulativeActiveEnergyImportT6,
                            SpodesObject.CumulativeActiveEnergyImportT7,
                            SpodesObject.CumulativeActiveEnergyImportT8,
                            SpodesObject.CumulativeActiveEnergyImport,
                            SpodesObject.CumulativeActiveEnergyExport,
                            SpodesObject.CumulativeReactiveEnergyImport,
                            SpodesObject.CumulativeReactiveEnergyExport
                        },
                    BarCharts = new[] {
                        SpodesObject.CumulativeActiveEnergyImport,
                        SpodesObject.CumulativeActiveEnergyExport,
                        SpodesObject.CumulativeReactiveEnergyImport,
                        SpodesObject.CumulativeReactiveEnergyExport
                    }
                },
                MonthProfileArchive = new ArchiveSettings
                {
                    Items = new[] {
                            SpodesObject.Clock,
                            SpodesObject.Worktime,
                            SpodesObject.CumulativeActiveEnergyImportT1,
                            SpodesObject.CumulativeActiveEnergyImportT2,
                            SpodesObject.CumulativeActiveEnergyImportT3,
                            SpodesObject.CumulativeActiveEnergyImportT4,
                            SpodesObject.CumulativeActiveEnergyImportT5,
                            SpodesObject.CumulativeActiveEnergyImportT6,
                            SpodesObject.CumulativeActiveEnergyImportT7,
                            SpodesObject.CumulativeActiveEnergyImportT8,
                            SpodesObject.CumulativeActiveEnergyImport,
                            SpodesObject.CumulativeActiveEnergyExport,
                            SpodesObject.CumulativeReactiveEnergyImport,
                            SpodesObject.CumulativeReactiveEnergyExport
                        },
                    BarCharts = new[] {
                        SpodesObject.CumulativeActiveEnergyImport,
                        SpodesObject.CumulativeActiveEnergyExport,
                        SpodesObject.CumulativeReactiveEnergyImport,
                        SpodesObject.CumulativeReactiveEnergyExport
                    }
                },
                HourProfileArchive = new ArchiveSettings
                {
                    Items = new[] {
                            SpodesObject.Clock,
                            SpodesObject.Worktime,
                            SpodesObject.CumulativeActiveEnergyImportT1,
                            SpodesObject.CumulativeActiveEnergyImportT2,
                            SpodesObject.CumulativeActiveEnergyImportT3,
                            SpodesObject.CumulativeActiveEnergyImportT4,
                            SpodesObject.CumulativeActiveEnergyImportT5,
                            SpodesObject.CumulativeActiveEnergyImportT6,
                            SpodesObject.CumulativeActiveEnergyImportT7,
                            SpodesObject.CumulativeActiveEnergyImportT8,
                            SpodesObject.CumulativeActiveEnergyImport,
                            SpodesObject.CumulativeActiveEnergyExport,
                            SpodesObject.CumulativeReactiveEnergyImport,
                            SpodesObject.CumulativeReactiveEnergyExport
                        },
                    BarCharts = new[] {
                        SpodesObject.CumulativeActiveEnergyImport,
                        SpodesObject.CumulativeActiveEnergyExport,
                        SpodesObject.CumulativeReactiveEnergyImport,
                        SpodesObject.CumulativeReactiveEnergyExport
                    }
                },
                YearProfileArchive = new ArchiveSettings
                {
                    Items = new[] {
                            SpodesObject.Clock,
                            SpodesObject.Worktime,
                            SpodesObject.CumulativeActiveEnergyImportT1,
                            SpodesObject.CumulativeActiveEnergyImportT2,
                            SpodesObject.CumulativeActiveEnergyImportT3,
                            SpodesObject.CumulativeActiveEnergyImportT4,
                            SpodesObject.CumulativeActiveEnergyImport,
                            SpodesObject.ActiveEnergyImportL1,
                            SpodesObject.ActiveEnergyImportL2,
                            SpodesObject.ActiveEnergyImportL3,
                            SpodesObject.CumulativeActiveEnergyExportT1,
                            SpodesObject.CumulativeActiveEnergyExportT2,
                            SpodesObject.CumulativeActiveEnergyExportT3,
                            SpodesObject.CumulativeActiveEnergyExportT4,
                            SpodesObject.CumulativeActiveEnergyExport,
                            SpodesObject.ActiveEnergyExportL1,
                            SpodesObject.ActiveEnergyExportL2,
                            SpodesObject.ActiveEnergyExportL3,
                            SpodesObject.CumulativeReactiveEnergyImportT1,
                            SpodesObject.CumulativeReactiveEnergyImportT2,
                            SpodesObject.CumulativeReactiveEnergyImportT3,
                            SpodesObject.CumulativeReactiveEnergyImportT4,
                            SpodesObject.CumulativeReactiveEnergyImport,
                            SpodesObject.ReactiveEnergyImportL1,
                            SpodesObject.ReactiveEnergyImportL2,
                            SpodesObject.ReactiveEnergyImportL3,
                            SpodesObject.CumulativeReactiveEnergyExportT1,
                            SpodesObject.CumulativeReactiveEnergyExportT2,
                            SpodesObject.CumulativeReactiveEnergyExportT3,
                            SpodesObject.CumulativeReactiveEnergyExportT4,
                            SpodesObject.CumulativeReactiveEnergyExport,
                            SpodesObject.ReactiveEnergyExportL1,
                            SpodesObject.ReactiveEnergyExportL2,
                            SpodesObject.ReactiveEnergyExportL3,
                        },
                    BarCharts = new[] {
                        SpodesObject.CumulativeActiveEnergyImport,
                        SpodesObject.CumulativeActiveEnergyExport,
                        SpodesObject.CumulativeReactiveEnergyImport,
                        SpodesObject.CumulativeReactiveEnergyExport
                    }
                },
                PqpProfileArchive = new ArchiveSettings
                {
                    Items = new[] {
                            SpodesObject.Clock,
                            SpodesObject.AverageVoltagePhaseA,
                            SpodesObject.AverageVoltagePhaseB,
                            SpodesObject.AverageVoltagePhaseC,
                            SpodesObject.AverageLinearVoltagePhaseAB,
                            SpodesObject.AverageLinearVoltagePhaseBC,
                            SpodesObject.AverageLinearVoltagePhaseAC,
                            SpodesObject.AveragePositiveVoltageDeviationPhaseA,
                            SpodesObject.AveragePositiveVoltageDeviationPhaseB,
                            SpodesObject.AveragePositiveVoltageDeviationPhaseC,
                            SpodesObject.AverageNegativeVoltageDeviationPhaseA,
                            SpodesObject.AverageNegativeVoltageDeviationPhaseB,
                            SpodesObject.AverageNegativeVoltageDeviationPhaseC,
                            SpodesObject.AverageAmperagePhaseA,
                            SpodesObject.AverageAmperagePhaseB,
                            SpodesObject.AverageAmperagePhaseC,
                            SpodesObject.AverageActivePowerPhaseA,
                            SpodesObject.AverageActivePowerPhaseB,
                            SpodesObject.AverageActivePowerPhaseC,
                            SpodesObject.AverageReactivePowerPhaseA,
                            SpodesObject.AverageReactivePowerPhaseB,
                            SpodesObject.AverageReactivePowerPhaseC,
                            SpodesObject.AverageFullPowerPhaseA,
                            SpodesObject.AverageFullPowerPhaseB,
                            SpodesObject.AverageFullPowerPhaseC,
                            SpodesObject.AverageK0U,
                            SpodesObject.AverageK2U
                        },
                    BarCharts = new SpodesObject[] { },
                    ScalerPatch = new Dictionary<SpodesObject, DlmsRegisterScalerUnitStructure>()
                    {
                        {
                            SpodesObject.AverageK0U,
                            new DlmsRegisterScalerUnitStructure(-2, Client.Common.Enums.DlmsUnit.Percentage)
                        },
                        {
                            SpodesObject.AverageK2U,
                            new DlmsRegisterScalerUnitStructure(-2, Client.Common.Enums.DlmsUnit.Percentage)
                        }
                    }
                },
                StemFrequencyProfile = new ArchiveSettings
                {
                    Items = new[] {
                            SpodesObject.Clock,
                            SpodesObject.Frequency
                        },
                    BarCharts = new SpodesObject[] { },
                },
                ResettableArchives = new[]
                {
                    SpodesObject.LoadArchiveProfile,
                    SpodesObject.SecondLoadArchiveProfile,
                    SpodesObject.HourArchiveProfile,
                    SpodesObject.DayArchiveProfile,
                    SpodesObject.MonthArchiveProfile,
                    SpodesObject.YearArchiveProfile
                }
            };

            // Only AvailableModes is set, with four values: Mode0, Mode3, Mode4 and Mode6. Modes
            // 1, 2 and 5 are not in the list for this model.
            RelaySettings = new RelaySettings
            {
                AvailableModes = new[]
                {
                        ControlMode.Mode0,
                        ControlMode.Mode3,
                        ControlMode.Mode4,
                        ControlMode.Mode6
                }
            };

            // Each phase array holds eight objects in the same order: voltage, amperage, active,
            // reactive and full power, power factor, Tg and angle. Entry i of PhaseAObjects,
            // PhaseBObjects and PhaseCObjects is therefore the same quantity on a different phase,
            // and the three arrays should be kept in step when adding an object. SumObjects has
            // five entries. OtherObjects has eight: frequency, three line voltages, two phase
            // angles, and the neutral and differential amperages.
            NetworkParametersObjects = new NetworkParametersObjects
            {
                PhaseAObjects = new[] { SpodesObject.VoltageA,
                        SpodesObject.AmperageA,
                        SpodesObject.ActivePowerA,
                        SpodesObject.ReactivePowerA,
                        SpodesObject.FullPowerA,
                        SpodesObject.PowerFactorA,
                        SpodesObject.TgA,
                        SpodesObject.InphaseAngelA
                },
                PhaseBObjects = new[] { SpodesObject.VoltageB,
                        SpodesObject.AmperageB,
                        SpodesObject.ActivePowerB,
                        SpodesObject.ReactivePowerB,
                        SpodesObject.FullPowerB,
                        SpodesObject.PowerFactorB,
                        SpodesObject.TgB,
                        SpodesObject.InphaseAngelB
                },
                PhaseCObjects = new[] { SpodesObject.VoltageC,
                        SpodesObject.AmperageC,
                        SpodesObject.ActivePowerC,
                        SpodesObject.ReactivePowerC,
                        SpodesObject.FullPowerC,
                        SpodesObject.PowerFactorC,
                        SpodesObject.TgC,
                        SpodesObject.InphaseAngelC
                },
                SumObjects = new[] { SpodesObject.ActivePowerSum,
                        SpodesObject.ReactivePowerSum,
                        SpodesObject.FullPowerSum,
                        SpodesObject.PowerFactorSum,
                        SpodesObject.Tg
                },
                OtherObjects = new[] { SpodesObject.Frequency,
                        SpodesObject.LineVoltageAB,
                        SpodesObject.LineVoltageBC,
                        SpodesObject.LineVoltageAC,
                        SpodesObject.PhaseAngleAB,
                        SpodesObject.PhaseAngleAC,
                        SpodesObject.NeutralAmperage,
                        SpodesObject.DifferentialAmperage,
                }
            };

            // Lists the three phase voltages with 6 digits, the same count GetAccuracy returns for
            // any absent object, so these entries give the results the fallback would. Changing
            // one of the values affects only that voltage. The target-typed new() creates a
            // Dictionary<SpodesObject, int> because that is the property's declared type.
            ObjectsDisplayAccuracy = new()
            {
                { SpodesObject.VoltageA, 6 },
                { SpodesObject.VoltageB, 6 },
                { SpodesObject.VoltageC, 6 },
            };

            // Fills ten code maps and two profile lists. The keys are sparse: on/off runs 1 to 17
            // then 128 to 133, self-diagnosis runs 1 to 19 then 128 to 143, and data correction
            // skips values such as 51, 53, 54 and 59. Network quality starts with 1, 8, 16, 32, 64
            // and 128, then continues with 129, 130 and 140 to 163. A code with no key has no enum
            // value in these maps. AvailableProfiles names twelve profiles, and ResettableProfiles
            // holds ten of them, leaving out self-diagnosis and data correction.
            EventProfilesModels = new EventProfilesModels()
            {
                OnOffProfile = new()
                {
                    { 1, OnOffProfileEvent.PowerOff },
                    { 2, OnOffProfileEvent.PowerOn },
                    { 3, OnOffProfileEvent.RemoteLoadOff },
                    { 4, OnOffProfileEvent.RemoteLoadOn },
                    { 5, OnOffProfileEvent.GettingPermissionToEnableSubscriber },
                    { 6, OnOffProfileEvent.RelayOffBySubscriber },
                    { 7, OnOffProfileEvent.RelayOnBySubscriber },
                    { 8, OnOffProfileEvent.LocalShutdownWhenActivePowerLimitIsExceeded },
                    { 9, OnOffProfileEvent.LocalShutdownWhenMaximumCurrentIsExceeded },
                    { 10, OnOffProfileEvent.LocalShutdownWhenExposedToMagneticField },
                    { 11, OnOffProfileEvent.LocalShutdownDueToOvervoltage },
                    { 12, OnOffProfileEvent.LocalSwitchingOnWhenVoltageReturnsToNormal },
                    { 13, OnOffProfileEvent.LocalShutdownBasedOnPresenceOfCurrentOnAbsenceOfVoltage },
                    { 14, OnOffProfileEvent.LocalShutdownDueToCurrentImbalance },
                    { 15, OnOffProfileEvent.ShutdownLocalByTemperature },
                    { 16, OnOffProfileEvent.SwitchingOnBackupPower },
                    { 17, OnOffProfileEvent.DisconnectionOfBackupPower },
                    { 128, OnOffProfileEvent.MainPowerOn },
                    { 129, OnOffProfileEvent.MainPowerOff },
                    { 130, OnOffProfileEvent.LocalShutdownByOpeningDeviceCase },
                    { 131, OnOffProfileEvent.LocalShutdownByOpeningTerminalBlockCover },
                    { 132, OnOffProfileEvent.LocalShutdownBasedOnExcessEnergyConsumptionForBillingPeriod },
                    { 133, OnOffProfileEvent.LocalActivationAfterControlledParametersReturnToNormal }

                },
                ExternalInfluencesProfile = new()
                {
                    { 1, ExternalInfluencesProfileEvent.MagneticFieldBegin},
                    { 2, ExternalInfluencesProfileEvent.MagneticFieldEnd},
                    { 3, ExternalInfluencesProfileEvent.ActivationOfElectronicSealOfTerminalCover},
                    { 4, ExternalInfluencesProfileEvent.TriggeringOfElectronicHousingSeal},
                    { 128, ExternalInfluencesProfileEvent.ActivationOfElectronicSealOfTerminalBlockCoverEnd},
                    { 129, ExternalInfluencesProfileEvent.TriggeringOfElectronicHousingSealEnd}
                },
                CommunicationProfile = new()
                {
                    { 1, CommunicationProfileEvent.Disconnect},
                    { 2, CommunicationProfileEvent.Connect}
                },
                AccessControlProfile = new()
                {
                    { 1, AccessControlProfileEvent.UnauthorizedAccessAttempt},
                    { 2, AccessControlProfileEvent.ViolationOfProtocolEequirements},
                    { 3, AccessControlProfileEvent.BlockingByExceedingNumberOfIncorrectPasswords}
                },
                TgProfile = new()
                {
                    {1, TgProfileEvent.ExceedingSetThresholdStart },
                    {2, TgProfileEvent.ExceedingSetThresholdEnd }
                },
                AmperageProfile = new()
                {
                    {1, AmperageProfileEvent.PhaseAExportBeginning },
                    {2, AmperageProfileEvent.PhaseAExportEnd },
                    {3, AmperageProfileEvent.PhaseBExportBeginning },
                    {4, AmperageProfileEvent.PhaseBExportEnd},
                    {5, AmperageProfileEvent.PhaseCExportBeginning },
                    {6, AmperageProfileEvent.PhaseCExportEnd },
                    {7, AmperageProfileEvent.BreakPhaseACurrentTransformer },
                    {8, AmperageProfileEvent.RestorationPhaseACurrentTransformer },
                    {9, AmperageProfileEvent.BreakPhaseBCurrentTransformer },
                    {10, AmperageProfileEvent.RestorationPhaseBCurrentTransformer },
                    {11, AmperageProfileEvent.BreakPhaseCCurrentTransformer },
                    {12, AmperageProfileEvent.RestorationPhaseCCurrentTransformer },
                    {13, AmperageProfileEvent.CurrentImbalanceBeginning },
                    {14, AmperageProfileEvent.CurrentUnbalanceEnd },
                    {15, AmperageProfileEvent.CurrentTransformerShortCircuitStart },
                    {16, AmperageProfileEvent.EndOfCurrentTransformerClosure },
                    {17, AmperageProfileEvent.ExcessCurrentOfAnyPhaseStart },
                    {18, AmperageProfileEvent.EndOfOvercurrentOfAnyPhase },
                    {19, AmperageProfileEvent.PhaseAPresencOfCurrentInAbsenceOfVoltageBeginning },
                    {20, AmperageProfileEvent.PhaseAPresenceOfCurrentInAbsenceOfVoltageEnd },
                    {21, AmperageProfileEvent.PhaseBPresencOfCurrentInAbsenceOfVoltageBeginning },
                    {22, AmperageProfileEvent.PhaseBPresenceOfCurrentInAbsenceOfVoltageEnd },
                    {23, AmperageProfileEvent.PhaseCPresencOfCurrentInAbsenceOfVoltageBeginning },
                    {24, AmperageProfileEvent.PhaseCPresenceOfCurrentInAbsenceOfVoltageEnd },
                    {25, AmperageProfileEvent.PhaseAExceedingMaximumCurrentBeginning },
                    {26, AmperageProfileEvent.PhaseAMaximumCurrentExceededEnd },
                    {27, AmperageProfileEvent.PhaseBExceedingMaximumCurrentBeginning },
                    {28, AmperageProfileEvent.PhaseBMaximumCurrentExceededEnd },
                    {29, AmperageProfileEvent.PhaseCExceedingMaximumCurrentBeginning },
                    {30, AmperageProfileEvent.PhaseCMaximumCurrentExceededEnd },
                    {31, AmperageProfileEvent.NeutralBreakStart },
                    {32, AmperageProfileEvent.NeutralBreakEnd },
                    {33, AmperageProfileEvent.CurrentExportInUnidirectionalMeterStart },
                    {34, AmperageProfileEvent.CurrentExportInUnidirectionalMeterEnd },
                    {35, AmperageProfileEvent.MultidirectionalPowerByPhaseStart },
                    {36, AmperageProfileEvent.MultidirectionalPowerByPhaseEnd },
                    {37, AmperageProfileEvent.PresenceOfCurrentWhenRelayIsTurnedOffStart },
                    {38, AmperageProfileEvent.PresenceOfCurrentWhenRelayIsTurnedOffEnd }
                },
                SelfDiagnosisProfile = new()
                {
                    {1, SelfDiagnosisProfileEvent.MeterInit },
                    {2, SelfDiagnosisProfileEvent.MeasuringUnitError },
                    {3, SelfDiagnosisProfileEvent.MeasuringUnitNormal },
                    {4, SelfDiagnosisProfileEvent.ComputingBlockError },
                    {5, SelfDiagnosisProfileEvent.RtcError },
                    {6, SelfDiagnosisProfileEvent.RtcNormal },
                    {7, SelfDiagnosisProfileEvent.PowerUnitError },
                    {8, SelfDiagnosisProfileEvent.PowerUnitNormal },
                    {9, SelfDiagnosisProfileEvent.DisplayError },
                    {10, SelfDiagnosisProfileEvent.DisplayNormal },
                    {11, SelfDiagnosisProfileEvent.DataMemoryError },
                    {12, SelfDiagnosisProfileEvent.DataMemoryNormal },
                    {13, SelfDiagnosisProfileEvent.ProgramMemoryError },
                    {14, SelfDiagnosisProfileEvent.ProgramMemoryNormal },
                    {15, SelfDiagnosisProfileEvent.CoreClockSystemError },
                    {16, SelfDiagnosisProfileEvent.CoreClockSystemNormal },
                    {17, SelfDiagnosisProfileEvent.ClockTimingSystemError },
                    {18, SelfDiagnosisProfileEvent.ClockTimingSystemNormal },
                    {19, SelfDiagnosisProfileEvent.ComputingBlockNormal },
                    {128, SelfDiagnosisProfileEvent.WriteMemory },
                    {129, SelfDiagnosisProfileEvent.InvalidTemperature },
                    {130, SelfDiagnosisProfileEvent.MiWatchdog },
                    {131, SelfDiagnosisProfileEvent.PuCrcError },
                    {132, SelfDiagnosisProfileEvent.PuCrcRestore },
                    {133, SelfDiagnosisProfileEvent.MiCrcError },
                    {134, SelfDiagnosisProfileEvent.MiCrcRestore },
                    {135, SelfDiagnosisProfileEvent.CalibrationCoefficientsCrcError },
                    {136, SelfDiagnosisProfileEvent.CalibrationCoefficientsCrcRestore },
                    {137, SelfDiagnosisProfileEvent.FrmCrcPuError },
                    {138, SelfDiagnosisProfileEvent.FrmCrcPuOk },
                    {139, SelfDiagnosisProfileEvent.LoadProfileCrcError },
                    {140, SelfDiagnosisProfileEvent.EnergyProfileCrcError },
                    {141, SelfDiagnosisProfileEvent.SNTPSyncError },
                    {142, SelfDiagnosisProfileEvent.LowVoltageBatteryBegin },
                    {143, SelfDiagnosisProfileEvent.LowVoltageBatteryEnd }
                },
                DataCorrectionProfile = new()
                {
                    { 1, DataCorrectionProfileEvent.FirstRs485SpeedOrAddressChanged},
                    { 2, DataCorrectionProfileEvent.SecondRs485SpeedOrAddressChanged},
                    { 3, DataCorrectionProfileEvent.TimeChanging},
                    { 4, DataCorrectionProfileEvent.ChangingDaylightSavingTimeSettings},
                    { 5, DataCorrectionProfileEvent.ChangeInSeasonalProfile},
                    { 6, DataCorrectionProfileEvent.ChangeInWeeklyProfile},
                    { 7, DataCorrectionProfileEvent.ChangeInDayProfile},
                    { 8, DataCorrectionProfileEvent.TariffScheduleActivationDateChanged},
                    { 9, DataCorrectionProfileEvent.TariffScheduleActivation},
                    { 10, DataCorrectionProfileEvent.ChangeOfSettlementTime},
                    { 11, DataCorrectionProfileEvent.IndicationModeChanged},
                    { 12, DataCorrectionProfileEvent.IndicationAutoswitchChanged},
                    { 13, DataCorrectionProfileEvent.LowPasswordChanged},
                    { 14, DataCorrectionProfileEvent.HighPasswordChanged},
                    { 15, DataCorrectionProfileEvent.MeterPointDataChanged},
                    { 16, DataCorrectionProfileEvent.CurrentTransformationRatioChanged},
                    { 17, DataCorrectionProfileEvent.VoltageTransformationRatioChanged},
                    { 18, DataCorrectionProfileEvent.ChangingLineParametersToCalculateLossesInPowerLines},
                    { 19, DataCorrectionProfileEvent.ChangePowerLimitToDisable},
                    { 20, DataCorrectionProfileEvent.ChangeTimeIntervalForShutdownForExceedingMaximumPower},
                    { 21, DataCorrectionProfileEvent.ChangeTimeIntervalForShutdownForExceedingMaximumCurrent},
                    { 22, DataCorrectionProfileEvent.ChangeTimeIntervalForShutdownForExceedingMaximumVoltage},
                    { 23, DataCorrectionProfileEvent.ChangeTimeIntervalForShutdownForExceedingMagneticField},
                    { 24, DataCorrectionProfileEvent.ChangingThresholdForFixingBreakInPower},
                    { 25, DataCorrectionProfileEvent.ChangeThresholdForFixingSurge},
                    { 26, DataCorrectionProfileEvent.ChangeThresholdForFixingVoltageDip},
                    { 27, DataCorrectionProfileEvent.ChangeThresholdForFixingExcessTangent},
                    { 28, DataCorrectionProfileEvent.ChangeThresholdForFixingStressUnbalanceFactor},
                    { 29, DataCorrectionProfileEvent.ChangeinMatchedVoltage},
                    { 30, DataCorrectionProfileEvent.ChangingPeakPowerIntegrationInterval},
                    { 31, DataCorrectionProfileEvent.ChangeOfProfileCapturePeriodFirst},
                    { 32, DataCorrectionProfileEvent.ChangeOfProfileCapturePeriodSecond},
                    { 33, DataCorrectionProfileEvent.ChangeLCDBacklightMode},
                    { 34, DataCorrectionProfileEvent.ChangeTelemetryMode},
                    { 35, DataCorrectionProfileEvent.ClearMonthProfile},
                    { 36, DataCorrectionProfileEvent.ClearDayProfile},
                    { 37, DataCorrectionProfileEvent.ClearVoltageProfile},
                    { 38, DataCorrectionProfileEvent.ClearCurrentEventProfile},
                    { 39, DataCorrectionProfileEvent.ClearPowerProfile},
                    { 40, DataCorrectionProfileEvent.ClearExternalInfluenceProfile},
                    { 41, DataCorrectionProfileEvent.ClearConnectionProfile},
                    { 42, DataCorrectionProfileEvent.ClearAccessProfile},
                    { 43, DataCorrectionProfileEvent.ClearNetworkQualityProfile},
                    { 44, DataCorrectionProfileEvent.ClearTgProfile},
                    { 45, DataCorrectionProfileEvent.ClearInputOutputProfile},
                    { 46, DataCorrectionProfileEvent.ClearFirstProfile},
                    { 47, DataCorrectionProfileEvent.ClearSecondProfile},
                    { 48, DataCorrectionProfileEvent.ClearThirdProfile},
                    { 49, DataCorrectionProfileEvent.ChangedSpecialDayTable},
                    { 50, DataCorrectionProfileEvent.RelayControlModeChange},
                    { 52, DataCorrectionProfileEvent.ChangingModeOfInitiativeExit},
                    { 55, DataCorrectionProfileEvent.ChangeCipherKey},
                    { 56, DataCorrectionProfileEvent.ChangeBroadcastKey},
                    { 57, DataCorrectionProfileEvent.ChangeAuthentificationKey},
                    { 58, DataCorrectionProfileEvent.ChangeMasterKey},
                    { 60, DataCorrectionProfileEvent.ChangeSecurityPolicy},
                    { 65, DataCorrectionProfileEvent.ChangeModeOfDisconnectionOnBreakageNeutral},
                    { 66, DataCorrectionProfileEvent.SoftwareUpdate},
                    { 67, DataCorrectionProfileEvent.ChangeOfModeOfDisconnectionOnInbalance},
                    { 68, DataCorrectionProfileEvent.ChangeTemperatureOffMode},
                    { 69, DataCorrectionProfileEvent.TimeCorrection},
                    { 100, DataCorrectionProfileEvent.ChangeOfTimeOfDisconnectionOnInbalance},
                    { 128, DataCorrectionProfileEvent.ChangingLineParametersToCalculateTransformerLosses},
                    { 129, DataCorrectionProfileEvent.ChangesInPermissionToRecordEventsRelatedToExportOfActivePower},
                    { 130, DataCorrectionProfileEvent.EnergyReset}
                },
                StemNetworkQualityProfile = new()
                {
                    {1, StemNetworkQualityProfileEvent.VoltageDeviationReturn },
                    {8, StemNetworkQualityProfileEvent.VoltageDeviationStart },
                    {16, StemNetworkQualityProfileEvent.FrequencyReductionOfMoreThanZeroPointFour },
                    {32, StemNetworkQualityProfileEvent.FrequencyReductionOfMoreThanZeroPointTwo },
                    {64, StemNetworkQualityProfileEvent.FrequencyIncreaseOfMoreThanZeroPointTwo },
                    {128, StemNetworkQualityProfileEvent.FrequencyIncreaseOfMoreThanZeroPointFour },
                    {129, StemNetworkQualityProfileEvent.ReturnAfterFrequencyDeviationZeroPointTwo },
                    {130, StemNetworkQualityProfileEvent.ReturnAfterFrequencyDeviationZeroPointFour },
                    {140, StemNetworkQualityProfileEvent.PhaseAPositiveDeviationTenProcentStart},
                    {141, StemNetworkQualityProfileEvent.PhaseAPositiveDeviationTenProcentEnd},
                    {142, StemNetworkQualityProfileEvent.PhaseBPositiveDeviationTenProcentStart},
                    {143, StemNetworkQualityProfileEvent.PhaseBPositiveDeviationTenProcentEnd},
                    {144, StemNetworkQualityProfileEvent.PhaseCPositiveDeviationTenProcentStart},
                    {145, StemNetworkQualityProfileEvent.PhaseCPositiveDeviationTenProcentEnd},
                    {146, StemNetworkQualityProfileEvent.PhaseANegativeDeviationTenProcentStart},
                    {147, StemNetworkQualityProfileEvent.PhaseANegativeDeviationTenProcentEnd},
                    {148, StemNetworkQualityProfileEvent.PhaseBNegativeDeviationTenProcentStart},
                    {149, StemNetworkQualityProfileEvent.PhaseBNegativeDeviationTenProcentEnd},
                    {150, StemNetworkQualityProfileEvent.PhaseCNegativeDeviationTenProcentStart},
                    {151, StemNetworkQualityProfileEvent.PhaseCNegativeDeviationTenProcentEnd},
                    {152, StemNetworkQualityProfileEvent.PhaseAPositiveDeviationTwentyProcentStart},
                    {153, StemNetworkQualityProfileEvent.PhaseAPositiveDeviationTwentyProcentEnd},
                    {154, StemNetworkQualityProfileEvent.PhaseBPositiveDeviationTwentyProcentStart},
                    {155, StemNetworkQualityProfileEvent.PhaseBPositiveDeviationTwentyProcentEnd},
                    {156, StemNetworkQualityProfileEvent.PhaseCPositiveDeviationTwentyProcentStart},
                    {157, StemNetworkQualityProfileEvent.PhaseCPositiveDeviationTwentyProcentEnd},
                    {158, StemNetworkQualityProfileEvent.PhaseRotationDisruptionStart},
                    {159, StemNetworkQualityProfileEvent.PhaseRotationDisruptionEnd},
                    {160, StemNetworkQualityProfileEvent.ActiveEnergyExportStart},
                    {161, StemNetworkQualityProfileEvent.ActiveEnergyExportEnd},
                    {162, StemNetworkQualityProfileEvent.NetworkFailureStart},
                    {163, StemNetworkQualityProfileEvent.NetworkFailureEnd}
                },
                VoltageProfile = new() {
                    {1, VoltageProfileEvent.VoltageInterruptionPhaseAStart },
                    {2, VoltageProfileEvent.VoltageInterruptionPhaseAEnd },
                    {3, VoltageProfileEvent.VoltageInterruptionPhaseBStart },
                    {4, VoltageProfileEvent.VoltageInterruptionPhaseBEnd },
                    {5, VoltageProfileEvent.VoltageInterruptionPhaseCStart },
                    {6, VoltageProfileEvent.VoltageInterruptionPhaseCEnd },
                    {7, VoltageProfileEvent.HighVoltageStart},
                    {8, VoltageProfileEvent.HighVoltageEnd },
                    {9, VoltageProfileEvent.LowVoltageStart },
                    {10, VoltageProfileEvent.LowVoltageEnd },
                    {11, VoltageProfileEvent.ExcessVoltageUnbalanceFactorInReverseOrderStart },
                    {12, VoltageProfileEvent.ExcessVoltageUnbalanceFactorInReverseOrderEnd },
                    {13, VoltageProfileEvent.OverstrainPhaseAStart },
                    {14, VoltageProfileEvent.OverstrainPhaseAEnd },
                    {15, VoltageProfileEvent.OverstrainPhaseBStart },
                    {16, VoltageProfileEvent.OverstrainPhaseBEnd },
                    {17, VoltageProfileEvent.OverstrainPhaseCStart },
                    {18, VoltageProfileEvent.OverstrainPhaseCEnd },
                    {19, VoltageProfileEvent.DipPhaseAStart },
                    {20, VoltageProfileEvent.DipPhaseAEnd },
                    {21, VoltageProfileEvent.DipPhaseBStart },
                    {22, VoltageProfileEvent.DipPhaseBEnd },
                    {23, VoltageProfileEvent.DipPhaseCStart },
                    {24, VoltageProfileEvent.DipPhaseCEnd },
                    {25, VoltageProfileEvent.WrongPhaseSequenceStart },
                    {26, VoltageProfileEvent.WrongPhaseSequenceEnd },
                    {27, VoltageProfileEvent.VoltageAbortStart },
                    {28, VoltageProfileEvent.VoltageAbortEnd },
                    {30, VoltageProfileEvent.Dip },
                    {31, VoltageProfileEvent.Overstrain },
                    {128, VoltageProfileEvent.ExcessVoltageUnbalanceFactorInZeroOrderStart },
                    {129, VoltageProfileEvent.ExcessVoltageUnbalanceFactorInZeroOrderEnd }
                },
                AvailableProfiles = new[] {
                    SpodesObject.OnOffEventProfile,
                    SpodesObject.ExternalInfluencesProfile,
                    SpodesObject.TgEventProfile,
                    SpodesObject.AccessControlEventProfile,
                    SpodesObject.CommunicationEventProfile,
                    SpodesObject.SelfDiagnosisEventProfile,
                    SpodesObject.AmperageEventProfile,
                    SpodesObject.TimeCorrectionEventProfile,
                    SpodesObject.InputOutputStateEventProfile,
                    SpodesObject.NetworkQualityEventProfile,
                    SpodesObject.DataCorrectionEventProfile,
                    SpodesObject.VoltageEventProfile
                },
                ResettableProfiles = new[] {
                    SpodesObject.OnOffEventProfile,
                    SpodesObject.ExternalInfluencesProfile,
                    SpodesObject.TgEventProfile,
                    SpodesObject.AccessControlEventProfile,
                    SpodesObject.CommunicationEventProfile,
                    SpodesObject.AmperageEventProfile,
                    SpodesObject.TimeCorrectionEventProfile,
                    SpodesObject.InputOutputStateEventProfile,
                    SpodesObject.NetworkQualityEventProfile,
                    SpodesObject.VoltageEventProfile
                }
            };

            // Sets the cap to 5; before this line runs the property is null. The assignment is
            // independent of the list below, which holds far more than five modes.
            MaxIndicationModeCount = 5;

            // Candidate display modes, grouped by quantity in this order. First come per-tariff T1
            // to T8 energies for A plus, A minus, A abs, R plus, R minus and R abs, then their
            // totals. Next are per-phase instant, average and maximum powers with sums, power
            // factor, Tg, phase voltages and amperages, and half-hour averages and maxima. Then
            // come clock and state items and last billing period energies per tariff. Last is
            // consumption at the start of the billing periods named Current and 1 to 11. Nothing
            // in this class sorts or deduplicates the array.
            AvailableIndicationModes = new[]
            {
                IndicationMode.AccumulatedEnergyAPlusT1,
                IndicationMode.AccumulatedEnergyAPlusT2,
                IndicationMode.AccumulatedEnergyAPlusT3,
                IndicationMode.AccumulatedEnergyAPlusT4,
                IndicationMode.AccumulatedEnergyAPlusT5,
                IndicationMode.AccumulatedEnergyAPlusT6,
                IndicationMode.AccumulatedEnergyAPlusT7,
                IndicationMode.AccumulatedEnergyAPlusT8,
                IndicationMode.AccumulatedEnergyAMinusT1,
                IndicationMode.AccumulatedEnergyAMinusT2,
                IndicationMode.AccumulatedEnergyAMinusT3,
                IndicationMode.AccumulatedEnergyAMinusT4,
                IndicationMode.AccumulatedEnergyAMinusT5,
                IndicationMode.AccumulatedEnergyAMinusT6,
                IndicationMode.AccumulatedEnergyAMinusT7,
                IndicationMode.AccumulatedEnergyAMinusT8,
                IndicationMode.AccumulatedEnergyAAbsT1,
                IndicationMode.AccumulatedEnergyAAbsT2,
                IndicationMode.AccumulatedEnergyAAbsT3,
                IndicationMode.AccumulatedEnergyAAbsT4,
                IndicationMode.AccumulatedEnergyAAbsT5,
                IndicationMode.AccumulatedEnergyAAbsT6,
                IndicationMode.AccumulatedEnergyAAbsT7,
                IndicationMode.AccumulatedEnergyAAbsT8,
                IndicationMode.AccumulatedEnergyRPlusT1,
                IndicationMode.AccumulatedEnergyRPlusT2,
                IndicationMode.AccumulatedEnergyRPlusT3,
                IndicationMode.AccumulatedEnergyRPlusT4,
                IndicationMode.AccumulatedEnergyRPlusT5,
                IndicationMode.AccumulatedEnergyRPlusT6,
                IndicationMode.AccumulatedEnergyRPlusT7,
                IndicationMode.AccumulatedEnergyRPlusT8,
                IndicationMode.AccumulatedEnergyRMinusT1,
                IndicationMode.AccumulatedEnergyRMinusT2,
                IndicationMode.AccumulatedEnergyRMinusT3,
                IndicationMode.AccumulatedEnergyRMinusT4,
                IndicationMode.AccumulatedEnergyRMinusT5,
                IndicationMode.AccumulatedEnergyRMinusT6,
                IndicationMode.AccumulatedEnergyRMinusT7,
                IndicationMode.AccumulatedEnergyRMinusT8,
                IndicationMode.AccumulatedEnergyRAbsT1,
                IndicationMode.AccumulatedEnergyRAbsT2,
                IndicationMode.AccumulatedEnergyRAbsT3,
                IndicationMode.AccumulatedEnergyRAbsT4,
                IndicationMode.AccumulatedEnergyRAbsT5,
                IndicationMode.AccumulatedEnergyRAbsT6,
                IndicationMode.AccumulatedEnergyRAbsT7,
                IndicationMode.AccumulatedEnergyRAbsT8,
                IndicationMode.TotalAccumulatedEnergyAPlus,
                IndicationMode.TotalAccumulatedEnergyAMinus,
                IndicationMode.TotalAccumulatedEnergyAAbs,
                IndicationMode.TotalAccumulatedEnergyRPlus,
                IndicationMode.TotalAccumulatedEnergyRMinus,
                IndicationMode.TotalAccumulatedEnergyRAbs,
                IndicationMode.ActivePowerPhase1,
                IndicationMode.ActivePowerPhase1Avg,
                IndicationMode.ActivePowerPhase1Max,
                IndicationMode.ActivePowerPhase2,
                IndicationMode.ActivePowerPhase2Avg,
                IndicationMode.ActivePowerPhase2Max,
                IndicationMode.ActivePowerPhase3,
                IndicationMode.ActivePowerPhase3Avg,
                IndicationMode.ActivePowerPhase3Max,
                IndicationMode.ActivePowerSumm,
                IndicationMode.ReactivePowerPhase1,
                IndicationMode.ReactivePowerPhase1Avg,
                IndicationMode.ReactivePowerPhase1Max,
                IndicationMode.ReactivePowerPhase2,
                IndicationMode.ReactivePowerPhase2Avg,
                IndicationMode.ReactivePowerPhase2Max,
                IndicationMode.ReactivePowerPhase3,
                IndicationMode.ReactivePowerPhase3Avg,
                IndicationMode.ReactivePowerPhase3Max,
                IndicationMode.ReactivePowerSumm,
                IndicationMode.FullPowerPhase1,
                IndicationMode.FullPowerPhase1Avg,
                IndicationMode.FullPowerPhase1Max,
                IndicationMode.FullPowerPhase2,
                IndicationMode.FullPowerPhase2Avg,
                IndicationMode.FullPowerPhase2Max,
                IndicationMode.FullPowerPhase3,
                IndicationMode.FullPowerPhase3Avg,
                IndicationMode.FullPowerPhase3Max,
                IndicationMode.FullPowerSumm,
                IndicationMode.PowerFactorPhase1,
                IndicationMode.PowerFactorPhase2,
                IndicationMode.PowerFactorPhase3,
                IndicationMode.PowerFactorSumm,
                IndicationMode.TgPhase1,
                IndicationMode.TgPhase2,
                IndicationMode.TgPhase3,
                IndicationMode.TgSumm,
                IndicationMode.CurrentPhaseVoltagePhase1,
                IndicationMode.CurrentPhaseVoltagePhase2,
                IndicationMode.CurrentPhaseVoltagePhase3,
                IndicationMode.CurrentPhaseAmperagePhase1,
                IndicationMode.CurrentPhaseAmperagePhase2,
                IndicationMode.CurrentPhaseAmperagePhase3,
                IndicationMode.AverageAPlusCurrentHalfHour,
                IndicationMode.AverageAMinusCurrentHalfHour,
                IndicationMode.AverageRPlusCurrentHalfHour,
                IndicationMode.AverageRMinusCurrentHalfHour,
                IndicationMode.MaxAPlusCurrentHalfHour,
                IndicationMode.MaxAMinusCurrentHalfHour,
                IndicationMode.MaxRPlusCurrentHalfHour,
                IndicationMode.MaxRMinusCurrentHalfHour,
                IndicationMode.Frequency,
                IndicationMode.Temperature,
                IndicationMode.Date,
                IndicationMode.Time,
                IndicationMode.BatteryVoltage,
                IndicationMode.EventsFromNetworkQualityEventProfile,
                IndicationMode.EventsFromAccessEventProfile,
                IndicationMode.EventsFromSelfDiagnosticEventProfile,
                IndicationMode.PhaseSequence,
                IndicationMode.CurrentQuadrant,
                IndicationMode.ActiveEnergyOfForwardDirectionLastBillingPeriodT1,
                IndicationMode.ActiveEnergyOfForwardDirectionLastBillingPeriodT2,
                IndicationMode.ActiveEnergyOfForwardDirectionLastBillingPeriodT3,
                IndicationMode.ActiveEnergyOfForwardDirectionLastBillingPeriodT4,
                IndicationMode.ActiveEnergyOfForwardDirectionLastBillingPeriodT5,
                IndicationMode.ActiveEnergyOfForwardDirectionLastBillingPeriodT6,
                IndicationMode.ActiveEnergyOfForwardDirectionLastBillingPeriodT7,
                IndicationMode.ActiveEnergyOfForwardDirectionLastBillingPeriodT8,
                IndicationMode.ActiveEnergyOfReverserDirectionLastBillingPeriodT1,
                IndicationMode.ActiveEnergyOfReverserDirectionLastBillingPeriodT2,
                IndicationMode.ActiveEnergyOfReverserDirectionLastBillingPeriodT3,
                IndicationMode.ActiveEnergyOfReverserDirectionLastBillingPeriodT4,
                IndicationMode.ActiveEnergyOfReverserDirectionLastBillingPeriodT5,
                IndicationMode.ActiveEnergyOfReverserDirectionLastBillingPeriodT6,
                IndicationMode.ActiveEnergyOfReverserDirectionLastBillingPeriodT7,
                IndicationMode.ActiveEnergyOfReverserDirectionLastBillingPeriodT8,
                IndicationMode.ReactiveEnergyOfForwardDirectionLastBillingPeriodT1,
                IndicationMode.ReactiveEnergyOfForwardDirectionLastBillingPeriodT2,
                IndicationMode.ReactiveEnergyOfForwardDirectionLastBillingPeriodT3,
                IndicationMode.ReactiveEnergyOfForwardDirectionLastBillingPeriodT4,
                IndicationMode.ReactiveEnergyOfForwardDirectionLastBillingPeriodT5,
                IndicationMode.ReactiveEnergyOfForwardDirectionLastBillingPeriodT6,
                IndicationMode.ReactiveEnergyOfForwardDirectionLastBillingPeriodT7,
                IndicationMode.ReactiveEnergyOfForwardDirectionLastBillingPeriodT8,
                IndicationMode.ReactiveEnergyOfReverserDirectionLastBillingPeriodT1,
                IndicationMode.ReactiveEnergyOfReverserDirectionLastBillingPeriodT2,
                IndicationMode.ReactiveEnergyOfReverserDirectionLastBillingPeriodT3,
                IndicationMode.ReactiveEnergyOfReverserDirectionLastBillingPeriodT4,
                IndicationMode.ReactiveEnergyOfReverserDirectionLastBillingPeriodT5,
                IndicationMode.ReactiveEnergyOfReverserDirectionLastBillingPeriodT6,
                IndicationMode.ReactiveEnergyOfReverserDirectionLastBillingPeriodT7,
                IndicationMode.ReactiveEnergyOfReverserDirectionLastBillingPeriodT8,
                IndicationMode.ConsumptionAPlusAtBeginningOfCurrentBillingPeriod,
                IndicationMode.ConsumptionAPlusAtBeginningOf1BillingPeriod,
                IndicationMode.ConsumptionAPlusAtBeginningOf2BillingPeriod,
                IndicationMode.ConsumptionAPlusAtBeginningOf3BillingPeriod,
                IndicationMode.ConsumptionAPlusAtBeginningOf4BillingPeriod,
                IndicationMode.ConsumptionAPlusAtBeginningOf5BillingPeriod,
                IndicationMode.ConsumptionAPlusAtBeginningOf6BillingPeriod,
                IndicationMode.ConsumptionAPlusAtBeginningOf7BillingPeriod,
                IndicationMode.ConsumptionAPlusAtBeginningOf8BillingPeriod,
                IndicationMode.ConsumptionAPlusAtBeginningOf9BillingPeriod,
                IndicationMode.ConsumptionAPlusAtBeginningOf10BillingPeriod,
                IndicationMode.ConsumptionAPlusAtBeginningOf11BillingPeriod,
                IndicationMode.ConsumptionAMinusAtBeginningOfCurrentBillingPeriod,
                IndicationMode.ConsumptionAMinusAtBeginningOf1BillingPeriod,
                IndicationMode.ConsumptionAMinusAtBeginningOf2BillingPeriod,
                IndicationMode.ConsumptionAMinusAtBeginningOf3BillingPeriod,
                IndicationMode.ConsumptionAMinusAtBeginningOf4BillingPeriod,
                IndicationMode.ConsumptionAMinusAtBeginningOf5BillingPeriod,
                IndicationMode.ConsumptionAMinusAtBeginningOf6BillingPeriod,
                IndicationMode.ConsumptionAMinusAtBeginningOf7BillingPeriod,
                IndicationMode.ConsumptionAMinusAtBeginningOf8BillingPeriod,
                IndicationMode.ConsumptionAMinusAtBeginningOf9BillingPeriod,
                IndicationMode.ConsumptionAMinusAtBeginningOf10BillingPeriod,
                IndicationMode.ConsumptionAMinusAtBeginningOf11BillingPeriod,
                IndicationMode.ConsumptionRPlusAtBeginningOfCurrentBillingPeriod,
                IndicationMode.ConsumptionRPlusAtBeginningOf1BillingPeriod,
                IndicationMode.ConsumptionRPlusAtBeginningOf2BillingPeriod,
                IndicationMode.ConsumptionRPlusAtBeginningOf3BillingPeriod,
                IndicationMode.ConsumptionRPlusAtBeginningOf4BillingPeriod,
                IndicationMode.ConsumptionRPlusAtBeginningOf5BillingPeriod,
                IndicationMode.ConsumptionRPlusAtBeginningOf6BillingPeriod,
                IndicationMode.ConsumptionRPlusAtBeginningOf7BillingPeriod,
                IndicationMode.ConsumptionRPlusAtBeginningOf8BillingPeriod,
                IndicationMode.ConsumptionRPlusAtBeginningOf9BillingPeriod,
                IndicationMode.ConsumptionRPlusAtBeginningOf10BillingPeriod,
                IndicationMode.ConsumptionRPlusAtBeginningOf11BillingPeriod,
                IndicationMode.ConsumptionRMinusAtBeginningOfCurrentBillingPeriod,
                IndicationMode.ConsumptionRMinusAtBeginningOf1BillingPeriod,
                IndicationMode.ConsumptionRMinusAtBeginningOf2BillingPeriod,
                IndicationMode.ConsumptionRMinusAtBeginningOf3BillingPeriod,
                IndicationMode.ConsumptionRMinusAtBeginningOf4BillingPeriod,
                IndicationMode.ConsumptionRMinusAtBeginningOf5BillingPeriod,
                IndicationMode.ConsumptionRMinusAtBeginningOf6BillingPeriod,
                IndicationMode.ConsumptionRMinusAtBeginningOf7BillingPeriod,
                IndicationMode.ConsumptionRMinusAtBeginningOf8BillingPeriod,
                IndicationMode.ConsumptionRMinusAtBeginningOf9BillingPeriod,
                IndicationMode.ConsumptionRMinusAtBeginningOf10BillingPeriod,
                IndicationMode.ConsumptionRMinusAtBeginningOf11BillingPeriod,
            };
        }
        #endregion
    }
}

/*
 * Groups a driver's service objects, one for each area of meter settings and readings. Each
 * property is filled by its initializer when a DriverServices object is constructed, so two
 * DriverServices objects never share a service instance, while repeated reads of one property on
 * the same object return the same instance. Callers see only the interface types.
 */
using Dlms.InteractionLevel.DriverSystem.Services.Stem;

namespace Dlms.InteractionLevel.DriverSystem.Services;

/// <summary>
/// The services of a driver. Every driver gets its own set of the Stem implementations when it is
/// created; each service works on the objects of the manager's current model.
/// </summary>
public class DriverServices
{
    /// <summary>
    /// The properties have no setter, so a different implementation can only be chosen by changing
    /// its initializer here; they cannot be replaced after construction.
    /// </summary>
    public IActivePowerForPeriodService ActivePowerForPeriodService { get; } = new StemActivePowerForPeriodService();
    public IAngleDirectionService AngleDirectionService { get; } = new StemAngleDirectionService();
    public ICurrentReadingsResetService CurrentReadingsResetService { get; } = new StemCurrentReadingsResetService();
    public IDayZoneService DayZoneService { get; } = new StemDayZoneService();
    public IEnergyReportService EnergyReportService { get; } = new StemEnergyReportService();
    public IEthernetService EthernetService { get; } = new StemEthernetService();
    public IGSMService GSMService { get; } = new StemGSMService();
    public IGatewayService GatewayService { get; } = new StemGatewayService();
    public IIECService IECService { get; } = new StemIECService();
    public IImpulseOutputService ImpulseOutputService { get; } = new StemImpulseOutputService();
    public IIndicationService IndicationService { get; } = new StemIndicationService();
    /// <summary>
    /// The property name LimiterService matches neither its interface ILimiterSettingsService nor
    /// its class exactly; callers use the property name.
    /// </summary>
    public ILimiterSettingsService LimiterService { get; } = new StemLimiterService();
    public ILossesService LossesService { get; } = new StemLossesService();
    public INotificationService NotificationService { get; } = new StemNotificationService();
    public IOptoportService OptoportService { get; } = new StemOptoportService();
    /// <summary>
    /// Unlike most members, both the property and its class are named without the Service suffix.
    /// </summary>
    public IOtherLCDSettingsService OtherLCDSettings { get; } = new StemOtherLCDSettings();
    public IOtherNetworksParametersService OtherNetworksParametersService { get; } = new StemOtherNetworksParametersService();
    public IPasswordService PasswordService { get; } = new StemPasswordService();
    public IProtocolManagerService ProtocolManagerService { get; } = new StemProtocolManagerService();
    public IPushSetupService PushSetupService { get; } = new StemPushSetupService();
    public IQualityValuesService QualityValuesService { get; } = new StemQualityValuesService();
    public IRsService RSService { get; } = new StemRSService();
    public IResistanceService ResistanceService { get; } = new StemResistanceService();
    public ISecuritySettings SecuritySettings { get; } = new StemSecuritySettings();
    public ISntpService SntpService { get; } = new StemSntpService();
    public IStatisticsService StatisticsService { get; } = new StemStatisticsService();
    public ISystemDataService SystemDataService { get; } = new StemSystemDataService();
    public ITamperSettingsService TamperSettingsService { get; } = new StemTamperSettingsService();
    public ITelemetryService TelemetryService { get; } = new StemTelemetryService();
    /// <summary>
    /// The spelling Theresholds is shared by the property, interface and class, and renaming only
    /// the property would break its callers.
    /// </summary>
    public ITheresholdsService TheresholdsService { get; } = new StemTheresholdsService();
    public ITransformationCoefficientsService TransformationCoefficientsService { get; } = new StemTransformationCoefficientsService();
    public IUpdateService UpdateService { get; } = new StemUpdateService();
}

/*
 * Models a limiter whose two thresholds are raw integers that only become scaled values once a
 * scaler has been borrowed from the register the limiter monitors. UpdateValues reads attributes
 * through the base class and, when asked, resolves the monitored register by its logical name,
 * makes sure that register's scaler is read, and caches it in _scaler. The scaled threshold
 * getters and both ReadThreshold methods depend on that cache, so UpdateMonitoredValueIfNeeded or
 * UpdateValues with updateScaler set must succeed first. Without it they yield null, and the bool
 * overloads report false. IsActive switches the limiter by rewriting both duration attributes
 * locally.
 */
using Dlms.Client.Apdu;
using Dlms.InteractionLevel.DataTypes;
using Dlms.InteractionLevel.DlmsObjectModels.Converters;
using Dlms.InteractionLevel.DlmsObjectModels.Enums;
using Dlms.InteractionLevel.DlmsObjectModels.Responses;
using Dlms.InteractionLevel.DlmsObjectModels.Types;
using System.Threading.Tasks;

namespace Dlms.InteractionLevel.DlmsObjectModels.Objects;

public class DlmsLimiter : DlmsObject
{
    public override string Obis { get; set; }

    public override Client.DlmsObjectModels.SpodesObject SpodesObject { get; set; }

    public override ObjectType ObjectType { get => ObjectType.Limiter; }

    /// <summary>
    /// Scaler of the monitored register, assigned only in UpdateValues; while null, every scaled
    /// threshold accessor returns null.
    /// </summary>
    private DlmsRegisterScalerUnitStructure _scaler = null;

    public MeterValue<ScalableValue> ThresholdActiveWithScaler 
    { 
        get
        {
            // Null here means either no cached scaler or no raw threshold value yet.
            var value = ThresholdActiveWithApplyedScaler();
            if (value == null)
                return null;

            return new MeterValue<ScalableValue>(value, ThresholdActive.AccessMode.IsReadOnly());
        }
        set
        {
            // The setter keeps only the integer part and drops any scaler carried by the value; a
            // null value or a null IntegerValue leaves the attribute unchanged.
            if (value != null && value.Value?.IntegerValue != null)
            {
                this.ThresholdActive.Value = value.Value.IntegerValue;
            }
        }
    }

    public bool IsActive
    {
        // Active when at least one duration differs from uint.MaxValue; for example 30 and
        // uint.MaxValue gives true, and two uint.MaxValue values give false.
        get { return this.MinOverThresholdDuration.Value != uint.MaxValue || MinUnderThresholdDuration.Value != uint.MaxValue; }
        set
        {
            // Only local attribute values change; attributes 6 and 7 must still be written to
            // reach the meter.
            if (value == false)
            {
                MinOverThresholdDuration.Value = uint.MaxValue;
                MinUnderThresholdDuration.Value = uint.MaxValue;
            }
            else
            {
                MinOverThresholdDuration.Value = 0;
                MinUnderThresholdDuration.Value = 0;
            }
        }
    }

    public MeterValue<ScalableValue> ThresholdNormalWithScaler 
    { 
        get
        {
            var value = ThresholdNormalWithApplyedScaler();
            if (value == null)
                return null;

            return new MeterValue<ScalableValue>(value, ThresholdNormal.AccessMode.IsReadOnly());
        }
        set
        {
            if (value != null && value.Value?.IntegerValue != null)
            {
                this.ThresholdNormal.Value = value.Value.IntegerValue;
            }
        }
    }

    /// <summary>
    /// Combines the raw attribute with the cached scaler and adds no extra scaling.
    /// </summary>
    public ScalableValue ThresholdActiveWithApplyedScaler()
    {
        if (this._scaler == null ||
            this.ThresholdActive == null ||
            this.ThresholdActive.Value == null)
            return null;

        return new ScalableValue(this.ThresholdActive.Value, this._scaler, Client.DlmsObjectModels.AdditionalScaler.None);
    }

    public ScalableValue ThresholdNormalWithApplyedScaler()
    {
        if (this._scaler == null ||
            this.ThresholdNormal == null ||
            this.ThresholdNormal.Value == null)
            return null;

        return new ScalableValue(this.ThresholdNormal.Value, this._scaler, Client.DlmsObjectModels.AdditionalScaler.None);
    }

    public async Task<bool> UpdateMonitoredValueIfNeeded(DlmsManager manager)
    {
        // A cached scaler means the monitored register was already resolved, so no request is
        // sent.
        if (this._scaler != null)
            return true;

        // Reads attribute 2 (the monitored value) and then resolves and caches the scaler through
        // the three-argument UpdateValues.
        var values = await UpdateValues(manager, new byte[] { this.MonitoredValue.Index }, true);
        return values.IsOk;
    }

    public async Task<bool> ReadThresholdNormal(DlmsManager manager, MeterValue<ScalableValue> modelValue)
    {
        var values = await ReadThresholdNormal(manager);
        // Null means the read failed or no scaler is cached; the model is then left untouched.
        if (values == null)
            return false;

        modelValue.Init(values);
        return true;
    }

    public async Task<MeterValue<ScalableValue>> ReadThresholdNormal(DlmsManager manager)
    {
        if (this.ThresholdNormal.IsAvailable)
        {
            // Only the threshold attribute is read; the scaler is not fetched here.
            var response = await UpdateValue(manager, this.ThresholdNormal.Index);
            if (response == null || response.IsOk == false)
                return null;

            return ThresholdNormalWithScaler;
        }
        else
        {
            // An unavailable attribute gives an empty value instead of null, so the bool overload
            // still returns true.
            return new MeterValue<ScalableValue>();
        }

    }

    public async Task<bool> ReadThresholdActive(DlmsManager manager, MeterValue<ScalableValue> modelValue)
    {
        var values = await ReadThresholdActive(manager);
        if (values == null)
            return false;

        modelValue.Init(values);
        return true;
    }

    public async Task<MeterValue<ScalableValue>> ReadThresholdActive(DlmsManager manager)
    {
        if (this.ThresholdActive.IsAvailable)
        {
            var response = await UpdateValue(manager, this.ThresholdActive.Index);
            if (response == null || response.IsOk == false)
                return null;

            return ThresholdActiveWithScaler;
        }
        else
        {
            return new MeterValue<ScalableValue>();
        }
    }

    /// <summary>
    /// Attribute indices 2, 3, 4, 6 and 7 are declared here; any other index finds no attribute and
    /// the base class answers with an AttributeError.
    /// </summary>
    public DlmsAttribute<MonitoredValueStructure> MonitoredValue { get; internal set; } = new DlmsAttribute<MonitoredValueStructure>(Client.Apdu.DlmsDataType.Structure, 2, new MonitoredValueStructureTypeConverter(), AccessMode.Read);
    public DlmsAttribute<long> ThresholdActive { get; set; } = new DlmsAttribute<long>(Client.Apdu.DlmsDataType.DoubleLong, 3, null, AccessMode.AuthenticatedReadWrite);
    public DlmsAttribute<long> ThresholdNormal { get; set; } = new DlmsAttribute<long>(Client.Apdu.DlmsDataType.DoubleLong, 4, null, AccessMode.Read);
    public DlmsAttribute<uint> MinOverThresholdDuration { get; internal set; } = new DlmsAttribute<uint>(Client.Apdu.DlmsDataType.DoubleLongUnsigned, 6, null, AccessMode.ReadWrite);
    public DlmsAttribute<uint> MinUnderThresholdDuration { get; internal set; } = new DlmsAttribute<uint>(Client.Apdu.DlmsDataType.DoubleLongUnsigned, 7, null, AccessMode.ReadWrite);

    public DlmsLimiter(string obis, Client.DlmsObjectModels.SpodesObject spodesObject)
    {
        this.Obis = obis;
        this.SpodesObject = spodesObject;
    }

    public async Task<Response> UpdateValues(DlmsManager dlmsManager, byte[] indices, bool updateScaler)
    {
        // Resolves to the base params overload, which stops at the first failed attribute.
        var response = await this.UpdateValues(dlmsManager, indices);
        if (response.IsOk == false || updateScaler == false)
            return response;

        // With an unused monitored value the successful response is returned and _scaler stays
        // null.
        if(this.MonitoredValue.Value.IsUsed == false)
            return response;

        var meterRegister = dlmsManager.Objects.GetObject<DlmsNumberRegister>(this.MonitoredValue.Value.Obis);
        // The monitored register must already be in the manager's object collection as a number
        // register.
        if (meterRegister == null)
            return new Response() { Error = new ObjectNotFoundResponse() };

        var scaleResponse = await meterRegister.UpdateScallerIfNeeded(dlmsManager);
        if (scaleResponse.IsOk == false)
            return scaleResponse;

        this._scaler = meterRegister.Scaler.Value;

        // A new empty Response signals success, matching how the base class reports success.
        return new Response();
    }
}

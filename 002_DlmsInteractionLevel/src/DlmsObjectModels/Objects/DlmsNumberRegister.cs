/*
 * Numeric register that turns its raw value into a scaled reading. UpdateRegister reads the scaler
 * (attribute 3) only when none is cached and then reads the value (attribute 2), stopping if the
 * scaler read fails. Read wraps the scaled result into a meter value that also carries the
 * read-only flag. WriteIfAvailable sends a model's integer back to attribute 2. DlmsLimiter relies
 * on UpdateScallerIfNeeded to borrow this register's scaler.
 */
using Dlms.Client.Apdu;
using Dlms.InteractionLevel.DataTypes;
using Dlms.InteractionLevel.DlmsObjectModels.Converters;
using Dlms.InteractionLevel.DlmsObjectModels.Enums;
using Dlms.InteractionLevel.DlmsObjectModels.Responses;
using Dlms.InteractionLevel.DlmsObjectModels.Types;
using System;
using System.Threading.Tasks;

namespace Dlms.InteractionLevel.DlmsObjectModels.Objects;

public class DlmsNumberRegister : DlmsRegister, ISingleValueObject
{
    public DlmsNumberRegister(string obis, Client.DlmsObjectModels.SpodesObject spodesObject) : base(obis, spodesObject)
    { }

    /// <summary>
    /// Обновить значение регистра.
    /// </summary>
    public async Task<bool> UpdateValue(DlmsManager dlmsManager)
    {
        return await this.UpdateRegister(dlmsManager);
    }

    /// <summary>
    /// Запись если была надобность в записи модели (включена потребность в записи)
    /// </summary>
    public async Task<bool> WriteIfAvailable(DlmsManager manager, MeterValue<ScalableValue> model)
    {
        // A model that does not need writing counts as success and sends nothing.
        if (model.NeedWrite == false)
            return true;

        // The local value is replaced even when the attribute is unavailable and nothing is sent.
        this.Value.Value = model.Value.IntegerValue;

        // An unavailable attribute counts as success; otherwise the outcome of writing attribute 2
        // decides.
        return this.Value.IsAvailable == false || (await this.WriteValue(manager, 2)).IsOk;
    }

    /// <summary>
    /// Чтение значения регистра.
    /// </summary>
    public async Task<bool> Read(DlmsManager manager, MeterValue<ScalableValue> modelValue)
    {
        var values = await this.Read(manager);
        // Null means the device read failed; an unavailable attribute still gives an empty value,
        // which is passed to Init.
        if (values == null)
            return false;

        modelValue.Init(values);
        return true;
    }

    /// <summary>
    /// Чтение значения регистра.
    /// </summary>
    public async Task<MeterValue<ScalableValue>> Read(DlmsManager manager)
    {
        if (this.Value.IsAvailable)
        {
            if (await this.UpdateRegister(manager))
            {
                return new MeterValue<ScalableValue>(ValueWithApplyedScaler(), Value.AccessMode.IsReadOnly());
            }
            else
                return null;
        }
        else
        {
            // An empty value marks an unavailable attribute, distinct from the null that signals
            // failure.
            return new MeterValue<ScalableValue>();
        }
    }

    /// <summary>
    /// Строковое представление значения регистра.
    /// </summary>
    /// <returns>Значение регистра.</returns>
    public string GetValueString() => this.Value?.ToString() ?? "-";

    /// <summary>
    /// Значение регистра с примененными шкалирующими и единицами измерениями.
    /// </summary>
    /// <returns>Значения регистра с примененными шкалирующими и единицами измерениями.</returns>
    public ScalableValue ValueWithApplyedScaler()
    {
        // Returns null until both the scaler and the raw value have been read.
        if (this.Scaler?.Value == null ||
            this.Value == null ||
            this.Value.Value == null)
            return null;

        return new ScalableValue(this.Value.Value, this.Scaler.Value, Client.DlmsObjectModels.AdditionalScaler.None);
    }

    /// <summary>
    /// Обновить значение регистра.
    /// </summary>
    public async Task<bool> UpdateRegister(DlmsManager dlmsManager)
    {
        // The scaler is fetched before the value, and a failure stops the method before attribute
        // 2 is requested.
        var responseScaller = await this.UpdateScallerIfNeeded(dlmsManager);
        if (responseScaller.IsOk == false)
            return false;

        var response = await this.UpdateValue(dlmsManager, 2);
        return response.IsOk;
    }

    public async Task<Response> UpdateScallerIfNeeded(DlmsManager dlmsManager)
    {
        // Once a scaler is held, later calls skip the request and report success.
        if (this.Scaler.Value == null)
        {
            return await this.UpdateValue(dlmsManager, 3);
        }

        return new Response();
    }
}

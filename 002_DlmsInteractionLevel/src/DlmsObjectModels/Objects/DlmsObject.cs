using Dlms.Client.Apdu;
using Dlms.Client.DlmsCommands.Action;
using Dlms.DriverSystem.Dto;
using Dlms.InteractionLevel.DlmsObjectModels.Converters;
using Dlms.InteractionLevel.DlmsObjectModels.Enums;
using Dlms.InteractionLevel.DlmsObjectModels.Responses;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace Dlms.InteractionLevel.DlmsObjectModels.Objects;

/// <summary>
/// Object с атрибутами и методами по спецификации DLMS
/// </summary>
public abstract class DlmsObject
{
    /// <summary>
    /// Логический имя объекта
    /// </summary>
    public abstract string Obis { get; set; }
    /// <summary>
    /// Тип объекта по спецификации DLMS
    /// </summary>
    public abstract ObjectType ObjectType { get; }
    /// <summary>
    /// СПОДЭС объект
    /// </summary>
    public abstract Client.DlmsObjectModels.SpodesObject SpodesObject { get; set; }

    /// <summary>
    /// Свойства по спецификции DLMS.
    /// </summary>
    private List<DlmsAttribute> _dlmsAttributes;
    /// <summary>
    /// Получить все атрибуты объекта DLMS
    /// </summary>
    /// <returns>Атрибуты объекта DLMS</returns>
    public List<DlmsAttribute> GetAttributes()
    {
        // Reflection runs once and the list is cached. Only properties whose type derives directly
        // from DlmsAttribute are picked up, so deeper subclasses are missed.
        if (this._dlmsAttributes == null)
        {
            // The values are taken at first call. Replacing an attribute property afterwards (for
            // example ThresholdActive has a public setter) leaves the cached instance in the list.
            this._dlmsAttributes = this.GetType().GetProperties()
                .Where(field => field.PropertyType.BaseType == typeof(DlmsAttribute))
                .Select(field => (DlmsAttribute)field.GetValue(this))
                .ToList();
        }

        return this._dlmsAttributes;
    }

    /// <summary>
    /// Методы по спецификции DLMS.
    /// </summary>
    private List<DlmsMethod> _dlmsMethods;
    /// <summary>
    /// Получить все методы по спецификции DLMS.
    /// </summary>
    /// <returns>Методы объекта DLMS</returns>
    public List<DlmsMethod> GetMethods()
    {
        if (this._dlmsMethods == null)
        {
            // Accepts DlmsMethod itself as well as its direct subclasses. Attributes, by contrast,
            // match only subclasses.
            this._dlmsMethods = this.GetType().GetProperties()
                .Where(field => field.PropertyType.BaseType == typeof(DlmsMethod) || field.PropertyType == typeof(DlmsMethod))
                .Select(field => (DlmsMethod)field.GetValue(this))
                .ToList();
        }

        return _dlmsMethods;
    }

    /// <summary>
    /// Обновляет атрибуты объекта DLMS по полученным значениям из DTO
    /// </summary>
    /// <param name="dlmsAttributeDtos">Атрибуты объекта DLMS как DTO</param>
    public void UpdateAttributes(DlmsAttributeDto[] dlmsAttributeDtos)
    {
        foreach (var attributeDto in dlmsAttributeDtos)
        {
            // DTO indices with no matching attribute are ignored silently.
            this.GetAttribute(attributeDto.Index)?.Init(attributeDto);
        }
    }

    /// <summary>
    /// Обновляет методы объекта DLMS по полученным значениям из DTO
    /// </summary>
    /// <param name="dlmsMethodDtos">Методы объекта DLMS как DTO</param>
    public void UpdateMethods(DlmsMethodDto[] dlmsMethodDtos)
    {
        foreach (var methodDto in dlmsMethodDtos)
            this.GetMethod(methodDto.Index)?.Init(methodDto);
    }

    /// <summary>
    /// Возвращает DLMS атрибут по его индексу. Атрибуты индексируются с нуля [0;127]
    /// </summary>
    /// <param name="index">Индекс атрибута</param>
    /// <returns>DLMS атрибут</returns>
    public DlmsAttribute GetAttribute(int index)
    {
        // If two attributes share an index, the first one found by reflection wins.
        return this.GetAttributes().FirstOrDefault(d => d.Index == index);
    }

    /// <summary>
    /// Возвращает DLMS method по его индексу. Методы индексируются с нуля [0;127]
    /// </summary>
    /// <param name="index">Индекс метода</param>
    /// <returns>DLMS метод</returns>
    public DlmsMethod GetMethod(int index)
    {
        return this.GetMethods().FirstOrDefault(d => d.Index == index);
    }

    /// <summary>
    /// Обновление списка объектов, перечисленных в индексаторе.
    /// </summary>
    /// <param name="dlmsManager">Dlms manager.</param>
    /// <param name="indices">Индексатор.</param>
    /// <returns>Результат обновления. Если true - объекты обновлены успешно.</returns>
    public async Task<Response> UpdateValues(DlmsManager dlmsManager, params byte[] indices)
    {
        foreach (var index in indices)
        {
            // Stops at the first failure. Attributes before it stay updated, and those after it
            // are not read.
            var response = await this.UpdateValue(dlmsManager, index);
            if (response.IsOk == false)
                return response;
        }

        return new Response();
    }

    /// <summary>
    /// Обновление объекта по индексу.
    /// </summary>
    /// <param name="dlmsManager">Dlms manager.</param>
    /// <param name="index">Индекс.</param>
    /// <returns>Результат обновления. Если true - объект обновлен успешно.</returns>
    public async Task<Response> UpdateValue(DlmsManager dlmsManager, byte index, SelectiveAccessDescriptor selectiveAccessDescriptor = null)
    {
        var attrib = this.GetAttribute(index);
        if (attrib == null)
            return new Response { Error = new AttributeError() };

        var response = await this.Get(dlmsManager, attrib, selectiveAccessDescriptor);

        if (response.IsOk == false)
            return response;

        // The local value changes only after a successful, type-checked response.
        attrib.SetValue(response, dlmsManager);

        return response;
    }

    /// <summary>
    /// Записать объекты, перечисленные в индексаторе.
    /// </summary>
    /// <param name="dlmsManager">Dlms manager.</param>
    /// <param name="indices">Индексатор.</param>
    /// <returns>Результат записи. Если true - записано успешно.</returns>
    public async Task<Response> WriteValues(DlmsManager dlmsManager, params byte[] indices)
    {
        foreach (var index in indices)
        {
            // Stops at the first failed write. Earlier writes have already reached the meter.
            var response = await this.WriteValue(dlmsManager, index);
            if (response.IsOk == false)
                return response;
        }

        return new Response();
    }

    /// <summary>
    /// Записать объект по индексу.
    /// </summary>
    /// <param name="dlmsManager">Dlms manager.</param>
    /// <param name="index">Индекс.</param>
    /// <returns>Результат записи. Если true - записано успешно.</returns>
    public async Task<Response> WriteValue(DlmsManager dlmsManager, byte index)
    {
        var attrib = this.GetAttribute(index);
        if (attrib == null)
            return new Response { Error = new AttributeError() };

        return await this.Set(dlmsManager, attrib);
    }

    /// <summary>
    /// Запрос к объекту. Инициализация.
    /// </summary>
    /// <param name="dlmsManager">Dlms manager.</param>
    /// <param name="dataType">Ожидаемый тип данных.</param>
    /// <param name="index">Индекс.</param>
    protected async Task<ApduObject> GetRequest(DlmsManager dlmsManager, DlmsDataType dataType, byte index)
    {
        // Any failure, including a type mismatch or a non-normal response, collapses to null with
        // no error detail.
        var response = (await dlmsManager.Client.GetRequest(this.ObjectType, this.Obis, index, null)) as GetResponseNormal;
        if (response != null)
        {
            if (response.Error != 0)
            {
                return null;
            }

            if (response.ResponseObject == null)
            {
                return null;
            }

            // The response's data type must equal the attribute's declared wire type exactly.
            // Otherwise the value is rejected rather than converted.
            if (response.ResponseObject.DataType != dataType)
                return null;

            return response.ResponseObject;
        }

        return null;
    }

    /// <summary>
    /// Запрос к объекту. Инициализация.
    /// </summary>
    /// <param name="dlmsManager">Dlms manager.</param>
    /// <param name="dlmsAttribute">Атрибут.</param>
    /// <param name="selectiveAccessDescriptor">selectiveAccessDescriptor.</param>
    protected async Task<Response> Get(DlmsManager dlmsManager, DlmsAttribute dlmsAttribute, SelectiveAccessDescriptor selectiveAccessDescriptor = null)
    {
        var response = await dlmsManager.Client.GetRequest(this.ObjectType, this.Obis, dlmsAttribute.Index, selectiveAccessDescriptor);

        if (response is GetResponseNormal getResponse)
        {
            if (getResponse.Error != 0)
            {
                return new Response(getResponse.Error);
            }

            if (getResponse.ResponseObject == null)
            {
                return new Response { Error = new InvalidValue() };
            }

            if (getResponse.ResponseObject.DataType != dlmsAttribute.DataType)
                return new Response { Error = new InvalidDataTypeError(dlmsAttribute.DataType, getResponse.ResponseObject.DataType) };

            return new Response(getResponse.ResponseObject);
        }

        // Only link-level errors are reported as LinkErrorResponse. ExecuteWithReconnect relies on
        // that type to decide whether to reconnect.
        if (response is Client.DlmsCommands.DlmsResponseError responseError && responseError.Level == Client.DlmsCommands.DlmsResponseErrorLevel.LinkError)
        {
            return new Response { Error = new LinkErrorResponse() };
        }

        return new Response { Error = new UnknownResponse() };
    }

    /// <summary>
    /// Запись в атрибут объекта.
    /// </summary>
    /// <param name="dlmsManager">Dlms manager.</param>
    /// <param name="dlmsAttribute">Атрибут.</param>
    protected async Task<Response> Set(DlmsManager dlmsManager, DlmsAttribute dlmsAttribute)
    {
        var apduObject = dlmsAttribute.GetApdu(dlmsManager);
        if (apduObject == null)
        {
            return new Response { Error = new ValueErrorResponse() };
        }

        // Sixty bytes are reserved for framing. For example, with MaxInfoTransmit 200, data over
        // 140 bytes goes through a block transfer in chunks of 140.
        if (apduObject.GetData().Count + 60 > dlmsManager.Client.Session.MaxInfoTransmit)
        {
            var longRequestResponse = (await dlmsManager.Client.LongSetRequest(this.ObjectType, this.Obis, dlmsAttribute.Index, apduObject, dlmsManager.Client.Session.MaxInfoTransmit - 60)) as SetResponseNormal;

            if (longRequestResponse != null)
            {
                if (longRequestResponse.Error != 0)
                {
                    return new Response(longRequestResponse.Error);
                }

                return new Response();
            }

            // In the block path, a link error is not separated out and comes back as
            // UnknownResponse.
            return new Response { Error = new UnknownResponse() };
        }

        var response = (await dlmsManager.Client.SetRequest(this.ObjectType, this.Obis, dlmsAttribute.Index, apduObject)) as SetResponseNormal;

        if (response != null)
        {
            if (response.Error != 0)
            {
                return new Response(response.Error);
            }

            return new Response();
        }

        return new Response { Error = new UnknownResponse() };
    }

    /// <summary>
    /// Выполнить метод объекта из индекса.
    /// </summary>
    /// <param name="dlmsManager">Dlms manager.</param>
    /// <param name="index">Индекс.</param>
    /// <returns>Результат выполнения метода. Если true - метод выполнен успешно.</returns>
    public async Task<Response> Execute(DlmsManager dlmsManager, byte index)
    {
        var method = this.GetMethod(index);
        if (method == null)
            return new Response { Error = new AttributeError() };

        return await this.Execute(dlmsManager, method);
    }

    /// <summary>
    /// Выполнить метод объекта.
    /// </summary>
    /// <param name="dlmsManager">Dlms manager.</param>
    /// <param name="dlmsMethod">Method.</param>
    /// <returns>Результат выполнения метода. Если true - метод выполнен успешно.</returns>
    public async Task<Response> Execute(DlmsManager dlmsManager, DlmsMethod dlmsMethod)
    {
        // A null APDU means the method's argument could not be encoded. Nothing is sent.
        var apduObject = dlmsMethod.GetApdu(dlmsManager);
        if (apduObject == null)
        {
            return new Response { Error = new ValueErrorResponse() };
        }

        var response = await dlmsManager.Client.MethodAction(this.ObjectType, this.Obis, dlmsMethod.Index, apduObject);
        if (response is ActionResponse actionResponse)
        {
            if (actionResponse.Error != 0)
            {
                return new Response(actionResponse.Error);
            }

            return new Response();
        }

        if (response is Client.DlmsCommands.DlmsResponseError responseError && responseError.Level == Client.DlmsCommands.DlmsResponseErrorLevel.LinkError)
        {
            return new Response { Error = new LinkErrorResponse() };
        }

        return new Response { Error = new UnknownResponse() };
    }

    /// <summary>
    /// Выполнить метод объекта с переподключением.
    /// </summary>
    /// <param name="dlmsManager">Dlms manager.</param>
    /// <param name="dlmsMethod">Method.</param>
    /// <returns>Результат выполнения метода. Если true - метод выполнен успешно.</returns>
    public async Task<Response> ExecuteWithReconnect(DlmsManager dlmsManager, DlmsMethod dlmsMethod)
    {
        // At most two attempts. isReconnect stays true only while the last reconnect succeeded, so
        // a failed reconnect spends the second pass reconnecting again instead of executing.
        bool isReconnect = true;
        int currentTry = 1;

        while (currentTry <= 2)
        {
            if (isReconnect)
            {
                var response = await this.Execute(dlmsManager, dlmsMethod);
                // Only a link error triggers a retry. Protocol errors and success return at once.
                if (response.Error is LinkErrorResponse)
                {
                    if (currentTry == 2)
                    {
                        return new Response { Error = new LinkErrorResponse() };
                    }

                    isReconnect = await dlmsManager.Reconnect();
                }
                else
                {
                    return response;
                }
            }
            else
            {
                isReconnect = await dlmsManager.Reconnect();
            }

            currentTry++;
        }

        // Reached when the second pass only reconnected without executing.
        return new Response { Error = new UnknownResponse() };
    }
}

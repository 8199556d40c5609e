using System;
using System.Collections.Generic;
using Dlms.Client.Apdu;
using Dlms.Client.Extensions;

namespace Dlms.InteractionLevel.DlmsObjectModels.Types;

/// <summary>
/// One capture object entry of a profile: class id, logical name, attribute index and data index.
/// Equality and hash use Obis only, so entries differing only in attribute or data index are
/// duplicates in sets and dictionaries.
/// </summary>
public class DlmsCaptureObjectStructure
{
    public DlmsCaptureObjectStructure(ObjectType objectType, string obis, int attributeIndex, int dataIndex)
    {
        ObjectType = objectType;
        Obis = obis;
        AttributeIndex = attributeIndex;
        DataIndex = dataIndex;
    }

    public override string ToString()
    {
        return $"{Obis} {ObjectType}";
    }

    public override int GetHashCode()
    {
        return Obis.GetHashCode();
    }

    public override bool Equals(object? obj)
    {
        if (obj is not DlmsCaptureObjectStructure dto)
        {
            return false;
        }

        return dto.Obis == Obis;
    }

    #region Properties

    public ObjectType ObjectType { get; protected set; }

    /// <summary>
    /// Получает логическое имя объекта.
    /// </summary>
    public string Obis { get; protected set; }

    /// <summary>
    /// Получает или задает индекс атрибута.
    /// Normally, the attribute has one ‘capture’ method and so one capture_object.
    /// If it has several ‘capture’ methods, then more than one capture_object defines the contents of each colum in a row.
    /// As the profile stores buffered values, if an attribute is specified as a capture_object then all buffered values of the attribute will be captured.
    /// </summary>
    public int AttributeIndex { get; protected set; }

    /// <summary>
    /// Получает или устанавливает индекс данных.
    /// A value of zero indicates that all elements are to be captured, other values indicate the element to be captured.
    /// </summary>
    public int DataIndex { get; protected set; }

    #endregion

    /// <summary>
    /// All-or-nothing parse: one malformed element makes the whole list null rather than partial. A
    /// value that is not a structure also gives null.
    /// </summary>
    public static List<DlmsCaptureObjectStructure>? ParseArray(ApduObject apdu)
    {
        if (apdu.Value is ApduStructure myApduStructure)
        {
            var captureObjects = new List<DlmsCaptureObjectStructure>(myApduStructure.Count);
            foreach (var obj in myApduStructure.Objects)
            {
                if (obj.Value is not ApduStructure myApduObj)
                {
                    return null;
                }

                var captureObject = Parse(myApduObj);
                if (captureObject == null)
                {
                    return null;
                }

                captureObjects.Add(captureObject);
            }

            return captureObjects;
        }

        return null;
    }

    public static DlmsCaptureObjectStructure? Parse(ApduStructure structure)
    {
        try
        {
            // Needs class id, logical name, attribute index and data index in that order; extra
            // elements are ignored.
            if (structure.Count < 4)
            {
                return null;
            }

            ushort classId = (ushort)Convert.ToInt32(structure.Objects[0].Value);
            var obis = ((byte[])structure.Objects[1].Value).ParseObis();
            int attributeIndex = Convert.ToInt32(structure.Objects[2].Value);
            int dataIndex = Convert.ToInt32(structure.Objects[3].Value);
            return new DlmsCaptureObjectStructure((ObjectType)classId, obis, attributeIndex, dataIndex);
        }
        catch
        {
            return null;
        }
    }
}

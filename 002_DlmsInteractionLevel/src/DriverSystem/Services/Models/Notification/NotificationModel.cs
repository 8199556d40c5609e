using System;
using System.Xml.Serialization;

namespace Dlms.InteractionLevel.DriverSystem.Services.Models.Notification;

/// <summary>
/// Root of one XML push notification from the meter. XmlSerializer matches the element names below
/// exactly, so they must stay as the meter sends them.
/// </summary>
public class Notification
{
    [XmlElement("long-invoke-id-and-priority")]
    public uint IdAndPriority { get; set; }

    [XmlElement("date-time")]
    public DateTime Date { get; set; }

    [XmlElement("notification-body")]
    public NotificationBody? Body { get; set; }
}

[XmlType("notification-body")]
public class NotificationBody
{
    [XmlElement("data-value")]
    public DataValue? Value { get; set; }
}

/// <summary>
/// Items are read by position, so each index always means the same quantity. Losses sit at 5 and 6,
/// and temperature at 7.
/// </summary>
[XmlType("data-value")]
public class DataValue
{
    /// <summary>
    /// Order of values:
    /// <para>
    /// - 0: Maximum active power phase A
    /// </para>
    /// <para>
    /// - 1: Maximum active power phase B
    /// </para>
    /// <para>
    /// - 2: Maximum active power phase C
    /// </para>
    /// <para>
    /// - 3: Maximum active power for any phase
    /// </para>
    /// <para>
    /// - 4: Active power for periodic subscription
    /// </para>
    /// <para>
    /// - 5: Loss on the line
    /// </para>
    /// <para>
    /// - 6: Loss on transformation
    /// </para>
    /// <para>
    /// - 7: Temperature
    /// </para>
    /// <para>
    /// - 8: Mode
    /// </para>
    /// <para>
    /// - 9: Timeout
    /// </para>
    /// <para>
    /// - 10: Comment
    /// </para>
    /// </summary>
    [XmlArray("array")]
    [XmlArrayItem("double-long-unsigned")]
    public uint[] Array { get; set; }
}

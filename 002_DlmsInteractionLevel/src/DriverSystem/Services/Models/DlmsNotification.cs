/*
 * Immutable record pairing a serial string with a timestamp and a string value.
 */
using System;

namespace Dlms.InteractionLevel.DriverSystem.Services.Models
{
    public record DlmsNotification(string Serial, DateTime Time, string Value); 
}

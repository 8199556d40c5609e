/*
 * Holds a date as year, month, day and day-of-week fields, plus flag sets for unspecified parts
 * and special markers, and converts it to and from a 5-byte form. The byte-array constructor reads
 * the fields in order and turns the reserved bytes 0xFF, 0xFE and 0xFD into flags, giving the
 * field a fixed value. GetBytes reverses this: a set flag is written in place of the stored field.
 * Other constructors fill the fields from a DateTime, from explicit values or from a DlmsDateTime,
 * and an implicit operator gives a UTC DateTime at midnight.
 */
using Dlms.Client.Common;
using Dlms.Client.Extensions;
using System;
using System.Collections.Generic;
using System.Linq;
using Dlms.Client.DlmsCommands;
using System.Xml.Serialization;

namespace Dlms.Client.Types.Date
{
    public class DlmsDate
    {
        /// <summary>
        /// Year.
        /// </summary>
        public ushort Year { get; set; }

        /// <summary>
        /// Month.
        /// </summary>
        public byte Month { get; set; }

        /// <summary>
        /// Day.
        /// </summary>
        public byte Day { get; set; }

        /// <summary>
        /// Day of week.
        /// </summary>
        public byte DayOfWeek { get; set; }

        /// <summary>
        /// Contains undefined values.
        /// </summary>
        public DateTimeUndefined Undefined { get; set; }

        /// <summary>
        /// Contains extra values.
        /// </summary>
        public DateTimeExtra Extra { get; set; }

        /// <summary>
        /// Leaves Month and Day at 0, so converting such an object to DateTime throws until they
        /// are set.
        /// </summary>
        public DlmsDate()
        {
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="date"></param>
        public DlmsDate(DateTime date)
        {
            Year = (ushort)date.Year;
            Month = (byte)date.Month;
            Day = (byte)date.Day;
            // The protocol counts Monday 1 to Sunday 7, where DayOfWeek has Sunday 0.
            DayOfWeek = (byte)(date.DayOfWeek == System.DayOfWeek.Sunday ? 7 : (int)date.DayOfWeek);
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="year"></param>
        /// <param name="month"></param>
        /// <param name="day"></param>
        /// <param name="dayOfWeek"></param>
        /// <param name="dateTimeUndefined"></param>
        public DlmsDate(ushort year, byte month, byte day, byte dayOfWeek, DateTimeUndefined dateTimeUndefined)
        {
            // No range check is made, and Extra keeps its default.
            Year = year;
            Month = month;
            Day = day;
            DayOfWeek = dayOfWeek;
            Undefined = dateTimeUndefined;
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="dateTime"></param>
        public DlmsDate(DlmsDateTime dateTime)
        {
            // The flags are copied too, so GetBytes writes the same markers as the source.
            Year = dateTime.Year;
            Month = dateTime.Month;
            Day = dateTime.Day;
            DayOfWeek = dateTime.DayOfWeek;
            Undefined = dateTime.Undefined;
            Extra = dateTime.Extra;
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="arr"></param>
        public DlmsDate(byte[] arr)
        {
            // Reads the fields in order: a 16-bit year, then month, day and day of week, one byte
            // each, five bytes in all.
            var lst = arr.ToList();
            var year = lst.PopUInt16();
            // The year flag wins in GetBytes, so the stored 4 is never written back.
            if (year == UInt16.MaxValue)
            {
                this.Undefined |= DateTimeUndefined.Year;
                this.Year = 4;
            }
            else
            {
                this.Year = year;
            }

            var month = lst.Pop();
            // For example, month byte 0xFE sets DstBegin and stores Month 1, and GetBytes writes
            // 0xFE again. Month 1 keeps the implicit DateTime conversion valid.
            if (month == 0xFF)
            {
                this.Undefined |= DateTimeUndefined.Month;
                this.Month = 1;
            }
            else if (month == 0xFE)
            {
                this.Extra |= DateTimeExtra.DstBegin;
                this.Month = 1;
            }
            else if (month == 0xFD)
            {
                this.Extra |= DateTimeExtra.DstEnd;
                this.Month = 1;
            }
            else
            {
                this.Month = month;
            }

            var day = lst.Pop();
            // The day uses the same scheme: 0xFF means unspecified, 0xFE sets LastDay and 0xFD
            // sets LastDay2, and each stores Day 1.
            if (day == 0xFF)
            {
                this.Undefined |= DateTimeUndefined.Day;
                this.Day = 1;
            }
            else if (day == 0xFE)
            {
                this.Extra |= DateTimeExtra.LastDay;
                this.Day = 1;
            }
            else if (day == 0xFD)
            {
                this.Extra |= DateTimeExtra.LastDay2;
                this.Day = 1;
            }
            else
            {
                this.Day = day;
            }
            var dow = lst.Pop();
            // Only 0xFF is special here; any other byte is kept as it is.
            if (dow == 0xFF)
            {
                this.Undefined |= DateTimeUndefined.DayOfWeek;
                this.DayOfWeek = 1;
            }
            else
            {
                this.DayOfWeek = dow;
            }
        }

        /// <summary>
        /// Implicit converter.
        /// </summary>
        /// <param name="value"></param>
        public static implicit operator DateTime(DlmsDate value)
        {
            // A null date gives DateTime.MinValue. Otherwise the DateTime constructor throws for
            // an out-of-range field, such as Month 0. The flags and DayOfWeek are ignored.
            if (value != null)
            {
                return new DateTime(value.Year, value.Month, value.Day, 0, 0, 0, 0, DateTimeKind.Utc);
            }
            return DateTime.MinValue;
        }
        
        /// <summary>
        /// Get date as bytes.
        /// </summary>
        /// <returns></returns>
        public List<byte> GetBytes()
        {
            List<byte> reply = new List<byte>(5);
            // With the year flag set, 0xFFFF is written whatever Year holds.
            HdlcDataHelper.AddUint16ValueWithoutSize(reply, Undefined.HasFlag(DateTimeUndefined.Year) ? (ushort)0xFFFF : Year);
            // Undefined is tested before Extra, so a month flagged both undefined and DstBegin is
            // written as 0xFF.
            if (Undefined.HasFlag(DateTimeUndefined.Month))
            {
                reply.Add(0xFF);
            }
            else if (Extra.HasFlag(DateTimeExtra.DstBegin))
            {
                reply.Add(0xFE);
            }
            else if (Extra.HasFlag(DateTimeExtra.DstEnd))
            {
                reply.Add(0xFD);
            }
            else
            {
                reply.Add(Month);
            }

            // Same precedence for the day: undefined first, then LastDay, then LastDay2, then the
            // stored Day.
            if (Undefined.HasFlag(DateTimeUndefined.Day))
            {
                reply.Add(0xFF);
            }
            else if (Extra.HasFlag(DateTimeExtra.LastDay))
            {
                reply.Add(0xFE);
            }
            else if (Extra.HasFlag(DateTimeExtra.LastDay2))
            {
                reply.Add(0xFD);
            }
            else
            {
                reply.Add(Day);
            }
            // Otherwise DayOfWeek is written as stored, for example 7 for a Sunday from the
            // DateTime constructor.
            reply.Add(Undefined.HasFlag(DateTimeUndefined.DayOfWeek) ? (byte)0xFF : DayOfWeek);
            return reply;
        }
    }
}

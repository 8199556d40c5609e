/*
 * Holds a meter clock reading: the time value and a time zone that stays null when it is not read.
 */
using System;
using Dlms.Client.Types.Date;

namespace PrinoFen.Managers.Services.Configuration.Time
{
    public class ClockModel
    {
        public ClockModel(DlmsDateTime time, int? timeZone)
        {
            Time = time;
            TimeZone = timeZone;
        }
        public DlmsDateTime Time { get; set; }
        public int? TimeZone { get; set; }
    }
}

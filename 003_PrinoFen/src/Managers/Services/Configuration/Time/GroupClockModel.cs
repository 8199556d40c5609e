/*
 * Holds a time offset, an optional time zone that may be null and a SetClockModes mode, all of
 * which can be set after construction.
 */
using PrinoFen.ViewModels.Configuration.Time;
using System;

namespace PrinoFen.Managers.Services.Configuration.Time
{
    public class GroupClockModel
    {
        public GroupClockModel(int timeOffset, int? timeZone, SetClockModes mode)
        {
            TimeOffset = timeOffset;
            TimeZone = timeZone;
            Mode = mode;
        }
        public int TimeOffset { get; set; }
        public int? TimeZone { get; set; }
        public SetClockModes Mode { get; set; }
    }
}

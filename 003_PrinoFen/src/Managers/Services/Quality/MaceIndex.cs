using PrinoFen.Assets;

namespace PrinoFen.Managers.Services.Quality
{
    /// <summary>
    /// Identifies one report period by its end time; the start is derived from the period type.
    /// </summary>
    public class MaceIndex
    {
        public MaceIndex(DateTime dateTime, MaceProfilePeriod maceProfilePeriod)
        {
            EndTime = dateTime;
            MaceType = maceProfilePeriod;
        }

        public DateTime EndTime { get; set; }
        /// <summary>
        /// Any period other than Day is treated as a week, e.g. an end of the 8th gives a start of
        /// the 1st.
        /// </summary>
        public DateTime StartTime => MaceType == MaceProfilePeriod.Day ? EndTime.AddDays(-1) : EndTime.AddDays(-7);

        public MaceProfilePeriod MaceType { get; set; }

        public string Title => string.Format(StringResources.ReportTitle, StartTime.ToShortDateString(), EndTime.ToShortDateString());

        public string GetPath(string basePath, string serial)
        {
            // Dots and slashes are replaced because short dates may contain them, e.g. 01.02 and
            // 01/02 both become 01_02, which keeps them out of the file name's extension part and
            // out of the folder path.
            var title = string.Format(StringResources.ReportTitleWithSerial, serial, StartTime.ToShortDateString(), EndTime.ToShortDateString()).Replace('.', '_').Replace('/', '_');

            return Path.Combine(basePath, title);
        }
    }
}

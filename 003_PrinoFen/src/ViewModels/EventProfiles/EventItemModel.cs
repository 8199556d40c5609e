/*
 * Holds one event for the event-profile views: its time, its description, the profile object it
 * came from with that profile's title, and an optional worktime. IsSelected is an observable flag
 * that the chart moves to the chosen event.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using Dlms.Client.DlmsObjectModels;

namespace PrinoFen.ViewModels.EventProfiles
{
    public partial class EventItemModel : ObservableObject
    {
        [ObservableProperty] public bool _isSelected;
        public EventItemModel(DateTime dateTime, string description, SpodesObject eventProfile, string eventProfileTitle, long? worktime)
        {
            Description = description;
            DateTime = dateTime;
            EventProfile = eventProfile;
            EventProfileTitle = eventProfileTitle;
            Worktime = worktime;
        }

        public DateTime DateTime { get; set; }

        public SpodesObject EventProfile { get; set; }
        public string EventProfileTitle { get; set; }
        public long? Worktime { get; set; }

        public string Description { get; set; }

        /// <summary>
        /// Gives four display cells in the order time, description, profile title, worktime, with
        /// "-" when there is no worktime.
        /// </summary>
        public string[] ToArray() =>
        [
            DateTime.ToString(),
            Description,
            EventProfileTitle,
            Worktime?.ToString() ?? "-"
        ];
    }
}

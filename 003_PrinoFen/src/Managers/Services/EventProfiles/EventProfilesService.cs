/*
 * Reads a set of event profiles from a connected meter, merges their parsed entries into one list
 * ordered by timestamp, and returns that list with the meter's last passport information. Both
 * methods follow the same flow. Each looks up an EventProfile object for every requested
 * identifier through the instance's manager, refreshes it from the device, parses it and collects
 * the items, while sending start, finish or error messages to the status panel. The reconnecting
 * variant passes a retry count to the refresh and abandons the whole read on the first failed
 * profile, whereas the plain variant skips failed profiles.
 */
using Dlms.Client.DlmsObjectModels;
using Dlms.Client.Types.Date;
using Dlms.InteractionLevel.DlmsObjectModels.Converters.EventProfiles.ProfileItemConverters;
using Dlms.InteractionLevel.DlmsObjectModels.Objects;
using PrinoFen.Assets;
using PrinoFen.Helpers;
using PrinoFen.ViewModels.PassportInformation;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace PrinoFen.Managers.Services.EventProfiles
{
    public class EventProfilesService
    {
        /// <summary>
        /// Profiles the manager does not know, and profiles whose refresh is not OK, are silently
        /// skipped, so the response may hold entries from only some profiles, or an empty Values
        /// list rather than null.
        /// </summary>
        public async Task<UpdateProfilesResponse?> UpdateProfiles(MeterManager instance, SpodesObject[] profiles)
        {
            StatusPanelHelper.Send(StringResources.ReadBegin);
            try
            {
                var dlmsManager = instance.Manager;
                List<BaseEventProfileItem> results = new List<BaseEventProfileItem>();
                foreach (var profileObject in profiles)
                {
                    var profile = dlmsManager.Objects.GetObject<EventProfile>(profileObject);
                    if (profile != null)
                    {
                        // ParseValue is called only after a successful refresh, and a null parse
                        // result adds nothing to the list.
                        if ((await profile.UpdateProfileValue(dlmsManager)).IsOk)
                        {
                            var values = profile.ParseValue(dlmsManager);
                            if (values != null)
                            {
                                results.AddRange(values);
                            }
                        }
                    }
                }

                // Sorting on the converted timestamp interleaves entries from different profiles
                // in time order. Items with no timestamp get a null key, which OrderBy places
                // first, and the sort is stable, so equal keys keep their collection order.
                results = results.OrderBy(result => result?.Timestamp?.ToSystemDateTime()).ToList();

                var response = new UpdateProfilesResponse { Values = results, LastPassportInformation = instance.LastPassportInformation };
                StatusPanelHelper.Send(StringResources.ReadFinish);
                return response;
            }
            catch
            {
                // Any exception, whether from device traffic or parsing, is reported as a read
                // error and becomes a null return; items gathered so far are discarded.
                StatusPanelHelper.Send(StringResources.ReadError);
            }

            return null;
        }

        /// <summary>
        /// tryCount is passed through to UpdateValueWithReconnect. A single failed refresh makes
        /// the method return null at once, dropping earlier profiles' items, and in that case
        /// neither the finish nor the error status is sent.
        /// </summary>
        public async Task<UpdateProfilesResponse?> UpdateProfilesWithRecconenct(MeterManager instance, SpodesObject[] profiles, int tryCount)
        {
            StatusPanelHelper.Send(StringResources.ReadBegin);
            try
            {
                var dlmsManager = instance.Manager;
                List<BaseEventProfileItem> results = new List<BaseEventProfileItem>();
                foreach (var profileObject in profiles)
                {
                    var profile = dlmsManager.Objects.GetObject<EventProfile>(profileObject);
                    if (profile != null)
                    {
                        if ((await profile.UpdateValueWithReconnect(dlmsManager, tryCount: tryCount)).IsOk)
                        {
                            var values = profile.ParseValue(dlmsManager);
                            if (values != null)
                            {
                                results.AddRange(values);
                            }
                        }
                        else
                        {
                            return null;
                        }
                    }
                }

                results = results.OrderBy(result => result?.Timestamp?.ToSystemDateTime()).ToList();

                var response = new UpdateProfilesResponse { Values = results, LastPassportInformation = instance.LastPassportInformation };
                StatusPanelHelper.Send(StringResources.ReadFinish);
                return response;
            }
            catch
            {
                StatusPanelHelper.Send(StringResources.ReadError);
            }

            return null;
        }
    }
}

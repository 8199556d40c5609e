/*
 * Reads three statistics sets from the meter: counters, durations and last dates. Each goes
 * through the current driver's statistics service and is turned into a list of
 * InformationListItem. All three methods follow one shape: post ReadBegin, resolve the service,
 * call it, post ReadFinish and project the result. A missing service posts UnsupportedError, and a
 * null response or an exception posts ReadError. Failure returns null rather than an empty list,
 * so callers can tell a failed read from a read with no entries.
 */
using Dlms.InteractionLevel.Extensions;
using PrinoFen.Assets;
using PrinoFen.ViewModels.PassportInformation;
using PrinoFen.Helpers;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace PrinoFen.Managers.Services.EventProfiles
{
    public class StatisticsService
    {
        public async Task<List<InformationListItem>> ReadCounters(MeterManager instance)
        {
            StatusPanelHelper.Send(StringResources.ReadBegin);
            try
            {
                var service = instance.Manager?.CurrentDriver?.Services?.StatisticsService;
                if (service == null)
                {
                    StatusPanelHelper.Send(StringResources.UnsupportedError);
                    return null;
                }

                var response = await service.ReadCounters(instance.Manager);
                if (response == null)
                {
                    StatusPanelHelper.Send(StringResources.ReadError);
                    return null;
                }

                StatusPanelHelper.Send(StringResources.ReadFinish);
                // Each key serves both as the item's identifier and, through GetDescription, as
                // its label. Items keep the order in which the response enumerates them.
                return response.Select(x => new InformationListItem(x.Key, x.Key.GetDescription(), x.Value)).ToList();
            }
            catch
            {
                StatusPanelHelper.Send(StringResources.ReadError);
                return null;
            }
        }

        /// <summary>
        /// Same flow as ReadCounters, calling the service's ReadDurations.
        /// </summary>
        public async Task<List<InformationListItem>> ReadDurations(MeterManager instance)
        {
            StatusPanelHelper.Send(StringResources.ReadBegin);
            try
            {
                var service = instance.Manager?.CurrentDriver?.Services?.StatisticsService;
                if (service == null)
                {
                    StatusPanelHelper.Send(StringResources.UnsupportedError);
                    return null;
                }

                var response = await service.ReadDurations(instance.Manager);
                if (response == null)
                {
                    StatusPanelHelper.Send(StringResources.ReadError);
                    return null;
                }

                StatusPanelHelper.Send(StringResources.ReadFinish);
                // An empty response gives an empty list rather than null.
                return response.Select(x => new InformationListItem(x.Key, x.Key.GetDescription(), x.Value)).ToList();
            }
            catch
            {
                StatusPanelHelper.Send(StringResources.ReadError);
                return null;
            }
        }

        /// <summary>
        /// Same flow again, for the values returned by ReadLastDates.
        /// </summary>
        public async Task<List<InformationListItem>> ReadLastDates(MeterManager instance)
        {
            StatusPanelHelper.Send(StringResources.ReadBegin);
            try
            {
                var service = instance.Manager?.CurrentDriver?.Services?.StatisticsService;
                if (service == null)
                {
                    StatusPanelHelper.Send(StringResources.UnsupportedError);
                    return null;
                }

                var response = await service.ReadLastDates(instance.Manager);
                if (response == null)
                {
                    StatusPanelHelper.Send(StringResources.ReadError);
                    return null;
                }

                StatusPanelHelper.Send(StringResources.ReadFinish);
                return response.Select(x => new InformationListItem(x.Key, x.Key.GetDescription(), x.Value)).ToList();
            }
            catch
            {
                StatusPanelHelper.Send(StringResources.ReadError);
                return null;
            }
        }
    }
}

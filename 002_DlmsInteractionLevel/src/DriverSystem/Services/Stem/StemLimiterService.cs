/*
 * Reads and writes the settings of a fixed set of meter limiters through the DlmsManager object
 * list. The public Read walks Limiters in order and calls the private Read for each one. It gives
 * up with null on the first failed exchange. The public Write walks the model's entries and stops
 * at the first failed one, so earlier writes stay applied on the meter. A limiter object not found
 * on the meter is not an error: reading yields an entry holding only its SpodesObject, and writing
 * skips it.
 */
using Dlms.Client.DlmsObjectModels;
using Dlms.InteractionLevel.DlmsObjectModels;
using Dlms.InteractionLevel.DlmsObjectModels.Objects;
using Dlms.InteractionLevel.DriverSystem.Services.Models.Indication;
using System;
using System.Threading.Tasks;

namespace Dlms.InteractionLevel.DriverSystem.Services.Stem
{
    public class StemLimiterService : ILimiterSettingsService
    {
        /// <summary>
        /// Fixed list of limiter objects; the order of entries in the read model follows this
        /// order.
        /// </summary>
        private SpodesObject[] Limiters = new SpodesObject[]
            {
                    SpodesObject.AmperageLimiter,
                    SpodesObject.PowerLimiter,
                    SpodesObject.VoltageLimiter,
                    SpodesObject.MagneticLimiter,
                    SpodesObject.AmperageUnbalanceLimiter,
                    SpodesObject.TemperatureLimiter,
                    SpodesObject.TerminalCoverLimiter,
                    SpodesObject.DeviceCaseLimiter,
                    SpodesObject.EnergyBillingPeriodLimiter,
                    SpodesObject.CurrentPresenceEventInAbsenceOfVoltageLimiter
            };

        /// <summary>
        /// Builds one LimiterSettings; a null result means some exchange with the meter failed.
        /// </summary>
        private async Task<LimiterSettings> Read(DlmsManager dlmsManager, SpodesObject limiterObject)
        {
            DlmsLimiter? limiter = dlmsManager.Objects.GetObject<DlmsLimiter>(limiterObject);
            LimiterSettings settings = new LimiterSettings()
            {
                SpodesObject = limiterObject
            };
            if (limiter != null)
            {
                // Runs before the IsUsed check below, which depends on the monitored value.
                if (!await limiter.UpdateMonitoredValueIfNeeded(dlmsManager))
                {
                    return null;
                }

                if (!await limiter.MinOverThresholdDuration.Read(limiter, dlmsManager, settings.MinOverThresholdDuration))
                {
                    return null;
                }

                if (!await limiter.MinUnderThresholdDuration.Read(limiter, dlmsManager, settings.MinUnderThresholdDuration))
                {
                    return null;
                }

                // The threshold is read only when the monitored value is in use; otherwise it
                // stays unread and is flagged read-only.
                if (limiter.MonitoredValue.Value.IsUsed)
                {
                    if (!await limiter.ReadThresholdActive(dlmsManager, settings.ThresholdActiveWithScaler))
                    {
                        return null;
                    }
                }
                else
                {
                    settings.ThresholdActiveWithScaler.IsReadOnly = true;
                }

                settings.IsActive = new MeterValue<bool>()
                {
                    IsReadOnly = false,
                    IsSupported = true,
                    Value = limiter.IsActive
                };

                // For an inactive limiter the reported durations and threshold are forced to zero,
                // so a limiter with a stored duration of 30 shows 0. A threshold that was never
                // read is created as a zero value.
                if (!settings.IsActive.Value)
                {
                    settings.MinUnderThresholdDuration.Value = 0;
                    settings.MinOverThresholdDuration.Value = 0;
                    if (settings.ThresholdActiveWithScaler.Value != null)
                    {
                        settings.ThresholdActiveWithScaler.Value.IntegerValue = 0;
                    }
                    else
                    {
                        settings.ThresholdActiveWithScaler.Value = new(0, new(0, 0), AdditionalScaler.None);
                    }
                }
            }

            return settings;
        }

        /// <summary>
        /// Returns null if any limiter fails, so a partial model is never returned.
        /// </summary>
        public async Task<LimiterSettingsModel?> Read(DlmsManager dlmsManager)
        {
            LimiterSettingsModel result = new LimiterSettingsModel();
            foreach (SpodesObject limiterObject in Limiters)
            {
                LimiterSettings? model = await Read(dlmsManager, limiterObject);
                if (model == null)
                {
                    return null;
                }

                result.Values.Add(model);
            }

            return result;
        }

        public async Task<bool> Write(DlmsManager dlmsManager, LimiterSettingsModel model)
        {
            foreach (LimiterSettings setting in model.Values)
            {
                if (!await Write(dlmsManager, setting))
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// A limiter absent from the object list counts as written.
        /// </summary>
        private async Task<bool> Write(DlmsManager dlmsManager, LimiterSettings limiterObject)
        {
            DlmsLimiter? limiter = dlmsManager.Objects.GetObject<DlmsLimiter>(limiterObject.SpodesObject);
            if (limiter != null)
            {
                if (limiterObject.IsActive.Value)
                {
                    // The model's threshold is copied into ThresholdNormalWithScaler and written
                    // only when ThresholdNormal is writable; otherwise it is skipped without
                    // failing.
                    if (limiter.ThresholdNormal.CanWrite)
                    {
                        limiter.ThresholdNormalWithScaler = limiterObject.ThresholdActiveWithScaler;
                        if (!(await limiter.WriteValues(dlmsManager, new byte[] { 4 })).IsOk)
                        {
                            return false;
                        }
                    }

                    if (!await limiter.MinOverThresholdDuration.WriteIfAvailable(limiter, dlmsManager, limiterObject.MinOverThresholdDuration))
                    {
                        return false;
                    }

                    if (!await limiter.MinUnderThresholdDuration.WriteIfAvailable(limiter, dlmsManager, limiterObject.MinUnderThresholdDuration))
                    {
                        return false;
                    }
                }
                else
                {
                    // An inactive setting clears IsActive and writes only the values selected by
                    // the array {6, 7}. Threshold and durations from the model are not written, so
                    // the zeros that Read put there never reach the meter.
                    limiter.IsActive = false;
                    return (await limiter.WriteValues(dlmsManager, new byte[] { 6, 7 })).IsOk;
                }
            }

            return true;
        }

    }
}

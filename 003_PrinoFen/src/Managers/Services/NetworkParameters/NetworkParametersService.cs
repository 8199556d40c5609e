/*
 * Builds a snapshot of the meter's network parameters for display. It refreshes the virtual
 * current-values profile with scalers, takes its first captured row, and splits that row into
 * phase A, B, C, other and sum groups, using object lists supplied by the current driver's UI
 * models. When the driver offers them, it then appends maximum-power, temperature and period-power
 * values from a separate service, and reads the angle-direction flag from another service.
 * Progress goes to the status panel, and exceptions turn into a null result.
 */
using Dlms.Client.DlmsObjectModels;
using Dlms.InteractionLevel.DataTypes;
using Dlms.InteractionLevel.DriverSystem;
using Dlms.InteractionLevel.Extensions;
using PrinoFen.Assets;
using PrinoFen.Helpers;
using PrinoFen.Settings.AppPreferences;
using Dlms.Client.Types.Date;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace PrinoFen.Managers.Services.NetworkParameters
{
    public class NetworkParametersService : TransformationCoefficientsService
    {
        /// <summary>
        /// Walks the requested objects in order, pulls each scalable value out of the captured row
        /// and pairs it with the driver's accuracy for that object. A null object list yields an
        /// empty list, so a group the driver does not define comes out empty, not null.
        /// </summary>
        private List<ProfileElement> Parse(MeterManager instance, Dictionary<Dlms.InteractionLevel.DlmsObjectModels.Types.DlmsCaptureObjectStructure, object> values, SpodesObject[]? objects)
        {
            List<ProfileElement> list = new List<ProfileElement>();
            if (objects != null)
            {
                SpodesObject[] array = objects;
                foreach (SpodesObject spodesObject in array)
                {
                    ScalableValue value = values.GetValue<ScalableValue>(instance.Manager, spodesObject);
                    ProfileElement item = new ProfileElement(spodesObject, value, instance.Manager.CurrentDriver.UIModels.GetAccuracy(spodesObject));
                    list.Add(item);
                }
            }

            return list;
        }

        /// <summary>
        /// The result is created before the try, so profile parsing and the extra services fill the
        /// same model. If the profile refresh is not OK, the model is still returned with empty
        /// groups, a null Timestamp and no passport information, plus whatever the extra services
        /// add.
        /// </summary>
        public async Task<NetworkProfileModel> UpdateNetworkParametersValue(MeterManager instance)
        {
            StatusPanelHelper.Send(StringResources.ReadBegin);
            NetworkProfileModel result = new NetworkProfileModel();
            try
            {
                // Without this profile object the driver cannot supply network parameters at all.
                // The method then stops with an unsupported status before either extra service is
                // queried.
                var networkParameters = instance.Manager.Objects.GetObject<Dlms.InteractionLevel.DlmsObjectModels.Objects.ProfileWithScaler>(SpodesObject.VirtualCurrentValuesWithScaler);
                var angleDirectionService = instance.Manager?.CurrentDriver?.Services?.AngleDirectionService;
                var otherService = instance.Manager?.CurrentDriver?.Services?.OtherNetworksParametersService;

                if (networkParameters == null)
                {
                    StatusPanelHelper.Send(StringResources.UnsupportedError);
                    return null;
                }

                if ((await networkParameters.UpdateValue(instance.Manager)).IsOk)
                {
                    // Only the first row of the profile result is used. An empty Result makes
                    // First throw, which the catch below turns into a read error and null.
                    var values = networkParameters?.Result?.First();
                    if (values != null)
                    {
                        // The timestamp comes from the clock column of the same row and stays null
                        // if that lookup gives null.
                        result.Timestamp = values.GetValue<DlmsDateTime>(instance.Manager, SpodesObject.Clock)?.ToSystemDateTime();
                        var lineNetworkParameters = instance?.Manager?.CurrentDriver?.UIModels?.NetworkParametersObjects;
                        result.PhaseA = Parse(instance, values, lineNetworkParameters?.PhaseAObjects);
                        result.PhaseB = Parse(instance, values, lineNetworkParameters?.PhaseBObjects);
                        result.PhaseC = Parse(instance, values, lineNetworkParameters?.PhaseCObjects);
                        result.Other = Parse(instance, values, lineNetworkParameters?.OtherObjects);
                        result.Sum = Parse(instance, values, lineNetworkParameters?.SumObjects);
                        result.LastPassportInformation = instance.LastPassportInformation;
                    }
                }

                // Extra values go after the profile values in each group, all with a fixed
                // accuracy of 6; the sum group gets two of them.
                if (otherService != null)
                {
                    var otherNetworkParameters = await otherService.Read(instance.Manager);
                    if (otherNetworkParameters != null)
                    {
                        result.PhaseA.Add(new (SpodesObject.MaximumActivePowerPhaseA, otherNetworkParameters.MaximumActivePowerPhaseA.Value, 6));
                        result.PhaseB.Add(new(SpodesObject.MaximumActivePowerPhaseB, otherNetworkParameters.MaximumActivePowerPhaseB.Value, 6));
                        result.PhaseC.Add(new(SpodesObject.MaximumActivePowerPhaseC, otherNetworkParameters.MaximumActivePowerPhaseC.Value, 6));
                        result.Sum.Add(new(SpodesObject.MaximumActivePowerAnyPhase, otherNetworkParameters.MaximumActivePowerAnyPhase.Value, 6));
                        result.Other.Add(new(SpodesObject.Temperature, otherNetworkParameters.Temperature.Value, 6));
                        result.Sum.Add(new(SpodesObject.ActivePowerForPeriod, otherNetworkParameters.ActivePowerForPeriod.Value, 6));
                    }
                }

                // IsDefaultAngleDirection keeps its default of true unless this service exists and
                // returns data.
                if (angleDirectionService != null)
                {
                    var angleDirection = await angleDirectionService.Read(instance.Manager);
                    if (angleDirection != null)
                    {
                        result.IsDefaultAngleDirection = angleDirection.IsDefaultAngleDirection;
                    }
                }

                StatusPanelHelper.Send(StringResources.ReadFinish);
                return result;
            }
            catch
            {
                // An exception here, including one from the extra services after the profile was
                // parsed, discards the partly built model.
                StatusPanelHelper.Send(StringResources.ReadError);
            }

            return null;
        }
    }
}

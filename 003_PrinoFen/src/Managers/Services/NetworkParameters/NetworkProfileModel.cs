/*
 * Holds one network-parameters snapshot as five groups of profile elements, together with a
 * timestamp, passport information and an angle-direction flag. The methods post-process the
 * snapshot in place. ApplyScalers and ApplyTransformationCoefficients walk every group through
 * AllElements and adjust each element's scalable value according to its unit, and
 * FilterForCompactMode narrows a group to a fixed subset of objects. Groups start as empty lists,
 * so callers can append to them without null checks.
 */
using Dlms.Client.DlmsObjectModels;
using Dlms.InteractionLevel.DriverSystem.Services.Models;
using PrinoFen.Settings.AppPreferences;
using PrinoFen.ViewModels.PassportInformation;
using System;
using System.Collections.Generic;
using System.Linq;

namespace PrinoFen.Managers.Services.NetworkParameters
{
    public class NetworkProfileModel
    {
        public List<InformationListItem> LastPassportInformation { get; set; }

        public List<ProfileElement> PhaseA { get; set; } = new List<ProfileElement>();

        public List<ProfileElement> PhaseB { get; set; } = new List<ProfileElement>();

        public List<ProfileElement> PhaseC { get; set; } = new List<ProfileElement>();

        public List<ProfileElement> Other { get; set; } = new List<ProfileElement>();

        public List<ProfileElement> Sum { get; set; } = new List<ProfileElement>();

        /// <summary>
        /// A new array is built on each access, but it holds the same list instances, so edits made
        /// through it reach the model. Groups come in the order phase A, B, C, sum, other.
        /// </summary>
        public List<ProfileElement>[] AllElements => new List<ProfileElement>[5] { PhaseA, PhaseB, PhaseC, Sum, Other };

        public DateTime? Timestamp { get; internal set; }

        public bool IsDefaultAngleDirection { get; set; } = true;

        /// <summary>
        /// Elements whose object is not among these twelve are dropped in compact mode.
        /// </summary>
        private static readonly SpodesObject[] _compactModeObjects =new SpodesObject[] {SpodesObject.VoltageA,
                SpodesObject.VoltageB,
                SpodesObject.VoltageC,
                SpodesObject.AmperageA,
                SpodesObject.AmperageB,
                SpodesObject.AmperageC,
                SpodesObject.ActivePowerSum,
                SpodesObject.ReactivePowerSum,
                SpodesObject.Frequency,
                SpodesObject.PowerFactorA,
                SpodesObject.PowerFactorB,
                SpodesObject.PowerFactorC };

        /// <summary>
        /// Returns a new list in the input's order and leaves the input list unchanged; the element
        /// objects themselves are shared, not copied.
        /// </summary>
        public List<ProfileElement> FilterForCompactMode(List<ProfileElement> modes)
        {
            return modes.Where(x => _compactModeObjects.Contains(x.SpodesObject)).ToList();
        }

        /// <summary>
        /// Settings are looked up by each value's unit. Units without an additional scaler leave
        /// the element unchanged, and null elements or values are skipped.
        /// </summary>
        public void ApplyScalers(UnitSettingsDto settings)
        {
            foreach (List<ProfileElement> parametersGroup in AllElements)
            {
                foreach (ProfileElement item in parametersGroup)
                {
                    if (item?.Value != null)
                    {
                        AdditionalScaler? additionalScaler = settings[item.Value.Unit];
                        if (additionalScaler.HasValue)
                        {
                            // The scaler is assigned, not combined with the old one, so calling
                            // ApplyScalers twice with the same settings gives the same result.
                            item.Value.AdditionalScaler = additionalScaler.Value;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Null coefficients leave everything unchanged. Each value with a coefficient for its unit
        /// is replaced by the product, so applying the coefficients twice multiplies by the
        /// coefficient twice; for example, a coefficient of 40 ends up as 1600.
        /// </summary>
        public void ApplyTransformationCoefficients(TransformationCoefficients? coefficients)
        {
            if (coefficients == null)
            {
                return;
            }
            List<ProfileElement>[] allElements = AllElements;
            foreach (List<ProfileElement> parametersGroup in allElements)
            {
                foreach (ProfileElement item in parametersGroup)
                {
                    if (item?.Value != null)
                    {
                        var coefficient = coefficients[item.Value.Unit];
                        if (coefficient != null)
                        {
                            item.Value *= coefficient;
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// One displayed parameter: the object identifier, its scalable value and the accuracy its
    /// creator passed in.
    /// </summary>
    public class ProfileElement
    {
        public ProfileElement(SpodesObject spodesObject, Dlms.InteractionLevel.DataTypes.ScalableValue value, int accuracy)
        {
            SpodesObject = spodesObject;
            Value = value;
            Accuracy = accuracy;
        }

        public SpodesObject SpodesObject { get; set; }

        public Dlms.InteractionLevel.DataTypes.ScalableValue Value { get; set; }

        public int Accuracy { get; set; }
    }
}

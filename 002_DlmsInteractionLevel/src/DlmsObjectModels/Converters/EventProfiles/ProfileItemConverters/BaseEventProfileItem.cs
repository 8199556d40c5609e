/*
 * Base for event profile rows: each derived item tags properties with the object they come from.
 * Parse walks one captured row column by column, decodes each value through the matching object
 * known to the manager, and stores it in the tagged property by reflection. Timestamp and Worktime
 * are tagged here, so derived items receive them whenever the row holds those objects and the
 * manager knows them. Converters call Parse on each row and then UpdateDescription on the result.
 */
using Dlms.InteractionLevel.DlmsObjectModels.Objects;
using Dlms.InteractionLevel.DlmsObjectModels.Other;
using Dlms.InteractionLevel.DlmsObjectModels.Responses;
using Dlms.Client.Types.Date;
using Dlms.Client.Apdu;
using System.Reflection;
using Dlms.Client.DlmsObjectModels;

namespace Dlms.InteractionLevel.DlmsObjectModels.Converters.EventProfiles.ProfileItemConverters
{
    public abstract class BaseEventProfileItem
    {
        public string Description { get; set; } = string.Empty;

        [SpodesObjectMap(SpodesObject.Clock)]
        public DlmsDateTime? Timestamp { get; set; }

        [SpodesObjectMap(SpodesObject.Worktime)]
        public long? Worktime { get; set; }

        public SpodesObject EventProfileObject { get; }

        public BaseEventProfileItem(SpodesObject spodesObject)
        {
            EventProfileObject = spodesObject;
        }

        public abstract void UpdateDescription(DlmsManager manager);

        public abstract BaseEventProfileItem Parse(
            List<Types.DlmsCaptureObjectStructure> dlmsCaptureObjects,
            ApduObject obj,
            DlmsManager manager,
            SpodesObject eventProfile);

        /// <summary>
        /// Finds the first public property, inherited ones included, whose SpodesObjectMap names
        /// the given object. With no match the value is dropped, and a failed assignment is
        /// swallowed by the empty catch, so the property keeps its previous value.
        /// </summary>
        protected void SetProperty(object value, SpodesObject spodesObject)
        {
            var prop = GetType().GetProperties()
                .Where(prop => prop.IsDefined(typeof(SpodesObjectMapAttribute), false))
                .FirstOrDefault(prop => (prop.GetCustomAttributes(typeof(SpodesObjectMapAttribute), false)
                .FirstOrDefault() as SpodesObjectMapAttribute).SpodesObject == spodesObject);

            if (prop != null)
            {
                try
                {
                    prop.SetValue(this, value);
                }
                catch (Exception) { }
            }
        }

        protected BaseEventProfileItem Parse(
            BaseEventProfileItem model,
            List<Types.DlmsCaptureObjectStructure> dlmsCaptureObjects,
            ApduObject obj,
            DlmsManager manager)
        {
            // A row that is not a structure yields null, which the converter leaves out of its
            // list.
            if (obj.Value is not ApduStructure objects)
                return null;

            for (int i = 0; i < objects.Objects.Count; i++)
            {
                ApduObject val = objects.Objects[i];
                // Column i is paired with capture object i, so the capture list must hold at least
                // as many entries as the row.
                var capture = dlmsCaptureObjects[i];

                var parse = manager.Objects.Objects.FirstOrDefault(dlmsObject => dlmsObject.Obis == capture.Obis);

                if (parse == null)
                {
                    // An unknown OBIS stops the loop, so later columns stay unset while the partly
                    // filled model is still returned.
                    break;
                }
                var attr = parse.GetAttribute(capture.AttributeIndex);

                if (attr != null)
                {
                    if (val.DataType == DlmsDataType.NoData)
                    {
                        // A NoData column clears the property to null.
                        model.SetProperty(null, parse.SpodesObject);
                    }
                    else
                    {
                        if (attr.SetValue(new Response(val), manager) == true)
                        {
                            // Number registers hand over their scaled value instead of the raw
                            // attribute value.
                            if (parse is DlmsNumberRegister)
                            {
                                model.SetProperty((parse as DlmsNumberRegister).ValueWithApplyedScaler(),
                                    parse.SpodesObject);
                            }
                            else
                            {
                                model.SetProperty(attr.GetValue(), parse.SpodesObject);
                            }
                        }
                    }
                }
            }
            return model;
        }
    }
}

/*
 * Reads a typed value from a dictionary of captured values by resolving a SpodesObject through the
 * manager's object list into the dictionary key.
 */
using Dlms.Client.Common;
using Dlms.Client.DlmsObjectModels;
using Dlms.InteractionLevel.DlmsObjectModels.Types;
using Dlms.InteractionLevel.DlmsObjectModels.Objects;
using Dlms.Client.Common.Enums;

namespace Dlms.InteractionLevel.Extensions
{
    public static class DlmsExtensions
    {
        public static T GetValue<T>(this Dictionary<DlmsCaptureObjectStructure, object> values, DlmsManager manager, SpodesObject spodesObject)
        {
            var templateStructure = manager.Objects.GetObject(spodesObject);
            if (templateStructure == null)
                return default(T);
            
            // The key copies the template's object type and OBIS and adds the fixed arguments 2
            // and 0.
            var dlmsStructure = new DlmsCaptureObjectStructure(templateStructure.ObjectType, templateStructure.Obis,
                2, 0);
            if (values.ContainsKey(dlmsStructure))
            {
                var value = values[dlmsStructure];
                // The type must match exactly, so a stored int requested as long yields default
                // instead of being converted.
                if (value.GetType() == typeof(T))
                    return (T)value;
            }

            return default(T);
        }
    }
}

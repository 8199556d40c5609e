/*
 * Wraps a string DLMS data object and derives a manufacturer code from the first three characters
 * of its value.
 */
using Dlms.Client.DlmsObjectModels;

namespace Dlms.InteractionLevel.DlmsObjectModels.Objects
{
    public class LDN : DlmsData<string>
    {
        public string? ManufacturerId
        {
            get
            {
                var value = Value?.Value;
                if (value == null)
                {
                    return null;
                }

                // Range slice of the first three characters, e.g. "ABC123" gives "ABC"; a missing
                // value yields null instead.
                return value[.. 3];
            }
        }

        public LDN(string obis, SpodesObject spodesObjectl) : base(obis, spodesObjectl)
        {
        }
    }
}

/*
 * Turns the profile's parsed rows into frequency-index records. It takes the rows from the base
 * ParseValue, converts each one with the given manager, and keeps only the records that parse.
 */
using Dlms.Client.Common.Enums;
using Dlms.InteractionLevel;
using Dlms.InteractionLevel.DataTypes;
using Dlms.InteractionLevel.DlmsObjectModels;
using Dlms.InteractionLevel.DlmsObjectModels.Objects;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Dlms.Client.DlmsObjectModels
{
    public class DlmsStemFrequencyIndexProfile : DlmsProfileGeneric
    {

        public DlmsStemFrequencyIndexProfile(string obis, SpodesObject spodesObject) : base(obis, spodesObject)
        {

        }

        public List<FrequnecyIndexProfileRecord> Parse(DlmsManager dlmsManager)
        {
            // When the base parse gives null, the method returns null instead of an empty list.
            var parsed = this.ParseValue();

            if (parsed == null)
            {
                return null;
            }

            var resultList = new List<FrequnecyIndexProfileRecord>(parsed.Count);

            foreach (var item in parsed)
            {
                FrequnecyIndexProfileRecord dlmsObject = FrequnecyIndexProfileRecord.Parse(item, dlmsManager);

                // Rows that fail to parse are skipped without notice, so the result can be shorter
                // than the number of rows.
                if (dlmsObject != null)
                {
                    resultList.Add(dlmsObject);
                }
            }

            return resultList;
        }
    }
}

/*
 * Encodes and decodes the application context name element, which tells the peer whether logical
 * or short name referencing is used and whether ciphering is on. The session constructor copies
 * the referencing type, the ciphering flag, a GMAC flag and the client system title. GetData picks
 * one of four fixed identifiers from the first two and may append an application title carrying
 * the system title. The list constructor consumes the element and maps its identifier back to the
 * two settings.
 */
using Dlms.Client.Apdu;
using Dlms.Client.Common.Enums;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Dlms.Client.DlmsCommands.Aarq
{
    public class ApplicationContextName
    {
        /// <summary>
        /// The four identifiers share their first six bytes and differ only in the last, which
        /// selects the referencing and ciphering combination.
        /// </summary>
        static readonly byte[] LnNoCipheringId = { 0x60, 0x85, 0x74, 0x05, 0x08, 0x01, 0x01 };
        static readonly byte[] SnNoCipheringId = { 0x60, 0x85, 0x74, 0x05, 0x08, 0x01, 0x02 };
        static readonly byte[] LnWithCipheringId = { 0x60, 0x85, 0x74, 0x05, 0x08, 0x01, 0x03 };
        static readonly byte[] SnWithCipheringId = { 0x60, 0x85, 0x74, 0x05, 0x08, 0x01, 0x04 };

        public static readonly byte ApplicationContextNameIdBerTag = 0xA1;

        public static readonly byte ApplicationTitleTag = 0xA6;
        public bool IsCiphering { get; set; }
        public bool IsGMAC { get; set; }
        public byte[] SystemTitle { get; }
        public ReferncingType ReferncingType { get; set; }

        public ApplicationContextName(DlmsSession session)
        {
            ReferncingType = session.ReferncingType;
            IsCiphering = session.IsCiphering;
            IsGMAC = session.SecurityMechanism == SecurityMechanism.HighGMAC;            
            SystemTitle = session.Cipher.SystemTitle;
        }
        public ApplicationContextName(IList<byte> data)
        {
            var package = new BerPackage(data);
            if (package.Tag != ApplicationContextNameIdBerTag)
            {
                throw new Exception("Invalid tag.");
            }

            // The content is copied, so reading the inner element does not alter package.Data.
            var innerPackage = new BerPackage(package.Data.ToList());
            if (innerPackage.Tag != 0x06)
            {
                throw new Exception("Invalid tag.");
            }

            // A received context name carries no title, so the title is an empty array rather than
            // null.
            SystemTitle = new byte[0];

            var value = innerPackage.Data;

            if (value.SequenceEqual(LnNoCipheringId))
            {
                IsCiphering = false;
                ReferncingType = ReferncingType.Ln;
            }
            else if (value.SequenceEqual(SnNoCipheringId))
            {
                IsCiphering = false;
                ReferncingType = ReferncingType.Sn;
            }
            else if (value.SequenceEqual(LnWithCipheringId))
            {
                IsCiphering = true;
                ReferncingType = ReferncingType.Ln;
            }
            else if (value.SequenceEqual(SnWithCipheringId))
            {
                IsCiphering = true;
                ReferncingType = ReferncingType.Sn;
            }
            else
            {
                // Any identifier other than the four known ones rejects the whole response.
                throw new Exception("Wrong security id");
            }

        }

        public List<byte> GetData()
        {
            byte[] array;
            switch (ReferncingType)
            {
                case ReferncingType.Ln:
                    {
                        array = IsCiphering ? LnWithCipheringId : LnNoCipheringId;
                        break;
                    }
                case ReferncingType.Sn:
                    {
                        array = IsCiphering ? SnWithCipheringId : SnNoCipheringId;
                        break;
                    }
                default:
                    // Only the two referencing types can be encoded; any other value throws before
                    // anything is built.
                    throw new NotImplementedException();
            }

            var res = BerHelper.Create(ApplicationContextNameIdBerTag, BerHelper.Create(0x06, array));

            // GMAC is checked separately, so the title is also sent when the mechanism is HighGMAC
            // but IsCiphering is false.
            if (IsCiphering || IsGMAC)
            {
                res.AddRange(BerHelper.Create(ApplicationTitleTag, BerHelper.Create(0x04, SystemTitle)));
            }

            return res;
        }
    }
}

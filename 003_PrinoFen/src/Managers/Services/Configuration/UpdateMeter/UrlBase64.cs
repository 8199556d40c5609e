/*
 * Converts text to and from URL-safe Base64. The string's UTF-8 bytes are Base64-encoded with '+'
 * and '/' replaced by '-' and '_', and the padding is dropped unless the policy keeps it. Decode
 * reverses both steps.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace PrinoFen.Managers.Services.Configuration.UpdateMeter
{
    public static class UrlBase64
    {

        public static string Encode(string bytes, PaddingPolicy padding = PaddingPolicy.Discard)
        {
            var encoded = Convert.ToBase64String(Encoding.UTF8.GetBytes(bytes))
                .Replace('+', '-').Replace('/', '_');

            if (PaddingPolicy.Discard == padding)
            {
                // For example, "ab" encodes to "YWI=", which becomes "YWI" here.
                encoded = encoded.TrimEnd('=');
            }

            return encoded;
        }

        private static readonly char[] TwoPads = new char[] { '=', '=' };

        public static string Decode(string encoded)
        {
            var identified = new List<char>(encoded.ToCharArray());
            for (var i = 0; i < identified.Count; i++)
            {
                if (identified[i] == '_')
                {
                    identified[i] = '/';
                }
                else if (identified[i] == '-')
                {
                    identified[i] = '+';
                }
            }

            // The missing padding is rebuilt from the length. "YWI" has length 3, so one '=' is
            // added to give "YWI=". A length of 2 gets two, and a length divisible by four is left
            // as it is.
            switch (encoded.Length % 4)
            {
                case 2:
                    identified.AddRange(TwoPads);
                    break;
                case 3:
                    identified.Add('=');
                    break;
            }

            var final = identified.ToArray();
            return Encoding.UTF8.GetString(Convert.FromBase64CharArray(final, 0, final.Length));
        }
    }
}

/*
 * Checks and decodes URL-safe base64 text, and strips text down to the characters XML 1.0 allows.
 * CheckBase64StringUrlSafe is the test to run before ConvertFromBase64StringUrlSafe. The converter
 * maps the text back to the standard alphabet, and Convert.FromBase64String throws a
 * FormatException on text it can't decode.
 */
using System;
using System.Text;

namespace DorviFen.Common.DTO.Helper
{
    public static class StringUtility
    {
        /// <summary>
        /// True when the text is URL-safe base64 (letters, digits, '-' and '_', optionally padded
        /// with '='), as clients may send where clauses.
        /// </summary>
        public static bool CheckBase64StringUrlSafe(string text)
        {
            if (string.IsNullOrEmpty(text))
            {
                return false;
            }

            string body = text.TrimEnd('=');
            // A body of length 4n+1 can never be base64, because one leftover character holds only
            // 6 bits. More than two '=' are rejected. Example: "QQ==" gives body "QQ" with 2 pads
            // and passes, while "Q" fails.
            if (body.Length == 0 || body.Length % 4 == 1 || text.Length - body.Length > 2)
            {
                return false;
            }

            foreach (char c in body)
            {
                if (!(c >= 'A' && c <= 'Z' || c >= 'a' && c <= 'z' || c >= '0' && c <= '9' || c == '-' || c == '_'))
                {
                    return false;
                }
            }

            return true;
        }

        public static byte[] ConvertFromBase64StringUrlSafe(string text)
        {
            string body = text.TrimEnd('=').Replace('-', '+').Replace('_', '/');
            // Pads the body to a multiple of 4. For example, a body of length 6 gets (4 - 2) % 4 =
            // 2 '=' and becomes 8 characters, and length 8 gets (4 - 0) % 4 = 0.
            return Convert.FromBase64String(body.PadRight(body.Length + (4 - body.Length % 4) % 4, '='));
        }

        /// <summary>
        /// Removes the characters that XML 1.0 does not allow.
        /// </summary>
        public static string StripNonValidXMLCharacters(string text)
        {
            if (string.IsNullOrEmpty(text))
            {
                return text;
            }

            var result = new StringBuilder(text.Length);
            for (int i = 0; i < text.Length; i++)
            {
                char c = text[i];
                // A valid surrogate pair is kept whole. A lone surrogate falls outside both
                // allowed ranges below and is dropped, as are 0xFFFE and 0xFFFF.
                if (char.IsHighSurrogate(c) && i + 1 < text.Length && char.IsLowSurrogate(text[i + 1]))
                {
                    result.Append(c).Append(text[++i]);
                }
                else if (c == 0x9 || c == 0xA || c == 0xD || (c >= 0x20 && c <= 0xD7FF) || (c >= 0xE000 && c <= 0xFFFD))
                {
                    result.Append(c);
                }
            }

            return result.ToString();
        }
    }
}

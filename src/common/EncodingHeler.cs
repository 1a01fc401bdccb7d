/*
 * Static string helpers with no shared state, callable in any order. Base64 encoding and decoding
 * use a caller-chosen encoding that defaults to UTF-8. One method writes OtherLetter characters as
 * decimal character references, another round-trips text through UTF-8, and the last turns the two
 * parenthesis references back into parentheses.
 */
using System;
using System.Text;

namespace DalmeRex.common
{
    class EncodingHeler
    {
        public static string Base64Encoding(string EncodingText, Encoding oEncoding = null)
        {
            if (oEncoding == null) oEncoding = Encoding.UTF8;
            // Null text fails in GetBytes; with the UTF-8 default, Base64Encoding("A") yields
            // "QQ==".
            return Convert.ToBase64String(oEncoding.GetBytes(EncodingText));
        }

        public static string Base64Decoding(string DecodingText, Encoding oEncoding = null)
        {
            if (oEncoding == null) oEncoding = Encoding.UTF8;
            // Throws FormatException when the text is not valid Base64, and decodes the bytes with
            // the same default, so pass whatever encoding was used to encode.
            byte[] base64Byte = Convert.FromBase64String(DecodingText);
            return oEncoding.GetString(base64Byte);
        }

        /// <summary>
        /// Replaces each OtherLetter character with "&amp;#", its decimal code and ";", while
        /// letters with case and all other characters pass through unchanged. For example, U+AC00
        /// becomes "&amp;#44032;".
        /// </summary>
        public static String getStringToUnicodeHTML(String str)
        {
            StringBuilder buf = new StringBuilder();
            foreach (char c in str.ToCharArray())
            {
                if (char.GetUnicodeCategory(c) == System.Globalization.UnicodeCategory.OtherLetter)
                {
                    int value = Convert.ToInt32(c);
                    buf.Append("&#" + value.ToString() + ";");
                }
                else
                {
                    buf.Append(c);
                }
            }
            return buf.ToString();
        }

        public static string getUnicodeToString(string strs)
        {
            Encoding decode = Encoding.UTF8;
            // Encodes to UTF-8 and decodes back, so well-formed text comes out equal, while an
            // unpaired surrogate becomes U+FFFD.
            byte[] srcbyte = decode.GetBytes(strs);
            return decode.GetString(srcbyte);
        }

        public static string getReplace(string str)
        {
            // Restores only the two parenthesis references, so "f&#40;x&#41;" becomes "f(x)" and
            // any other reference stays as it is.
            return str.Replace("&#41;", ")").Replace("&#40;", "(");
        }

    }
}

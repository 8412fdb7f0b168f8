using System.Collections.Generic;
using System.Globalization;
using System.Text;

namespace Raltanex.Common.Lexicon
{
    public static class Lexicon
    {
        /// <summary>
        /// The distinct words of a text in the form they are indexed and searched by: lower case,
        /// without diacritics ("Kôň" gives "kon"), in the order they first occur.
        /// </summary>
        public static List<string> GetNormalizedKeysFromText(StringBuilder text)
        {
            List<string> keys = new List<string>();
            StringBuilder key = new StringBuilder();
            string decomposed = text.ToString().ToLowerInvariant().Normalize(NormalizationForm.FormD);
            for (int i = 0; i <= decomposed.Length; i++)
            {
                if (i < decomposed.Length && char.IsLetterOrDigit(decomposed[i]))
                {
                    key.Append(decomposed[i]);
                }
                else if (i == decomposed.Length || CharUnicodeInfo.GetUnicodeCategory(decomposed[i]) != UnicodeCategory.NonSpacingMark)
                {
                    if (key.Length > 0 && !keys.Contains(key.ToString()))
                    {
                        keys.Add(key.ToString());
                    }
                    key.Length = 0;
                }
            }
            return keys;
        }
    }
}

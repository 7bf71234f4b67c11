/*
 * Turns a CultureCode value into a culture tag by cutting its name into two-character pieces
 * joined by hyphens, and from that tag into a CultureInfo.
 */
using System.Globalization;
using System.Linq;
using System.Text;

namespace Veldevo.Library.Localization
{
    public static class CultureCodeExtensions
    {        
        public static CultureInfo ToCultureInfo(this CultureCode cultureCode)
        {
            return new CultureInfo(cultureCode.ToCultureString());
        }

        public static string ToCultureString(this CultureCode cultureCode)
        {
            var cultureInfoString = cultureCode.ToString();
            var tagString = new StringBuilder();
            // The loop expects a name of even length: a four-character name such as AbCd becomes
            // Ab-Cd, while an odd length makes the last slice run past the end and throw.
            for (var index = 0; index < cultureInfoString.Length; index += 2)
            {
                tagString.Append(cultureInfoString[index..(index+2)]);
                tagString.Append('-');
            }
            // Removes the trailing hyphen. An empty name would make Length negative and throw.
            tagString.Length--;
            return tagString.ToString();
        }
    }
}

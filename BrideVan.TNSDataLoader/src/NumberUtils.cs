using System.Linq;
using BrideVan.TNSDataLoader;

namespace BrideVan.intelliCTi.NumberSupport
{
    /// <summary>
    /// Turns a telephone number as it is typed into CRM into the caller line identity (CLI) that
    /// a call from that number arrives with, which is what a TNS row holds.
    /// </summary>
    internal static class NumberUtils
    {
        /// <summary>
        /// Drops every character that is not one of Constants.SafePhoneCharacters, so
        /// "Ph: (02) 9876-5432 ext." gives "(02) 9876-5432". Null gives string.Empty.
        /// </summary>
        internal static string CleanNumber(string Number)
        {
            if (string.IsNullOrEmpty(Number)) { return string.Empty; }
            return new string(Number.Where(c => Constants.SafePhoneCharacters.Contains(c)).ToArray()).Trim();
        }

        /// <summary>
        /// A number that starts with one of Constants.CountryCodeStripList is a national number, so
        /// that country code becomes the trunk prefix 0: "+61 2 9876 5432" gives "0298765432".
        /// Only the digits are kept, after a leading + of any other international number:
        /// "+44 20 7946 0000" gives "+442079460000".
        /// </summary>
        internal static string CreateInternationalCLI(string Number)
        {
            string number = Number ?? string.Empty;
            foreach (string countryCode in Constants.CountryCodeStripList)
            {
                if (number.StartsWith(countryCode))
                {
                    number = "0" + number.Substring(countryCode.Length);
                    break;
                }
            }

            string digits = new string(number.Where(char.IsDigit).ToArray());
            return number.StartsWith("+") ? "+" + digits : digits;
        }
    }
}

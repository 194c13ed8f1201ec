using System.Linq;
using System.Text.RegularExpressions;

namespace Evrifen.Service.Utilities.PhoneNumber
{
    /// <summary>
    /// Validator of a phone number as a user types it: an international number (+ or 00, then a country code and the number,
    /// 8 to 15 digits in all as E.164 allows) or a national number of 10 digits starting with 0 (06 12 34 56 78);
    /// spaces, dots, hyphens and parentheses between the digits are allowed
    /// </summary>
    public class PhoneNumberValidator : IValidator
    {
        #region Attributes

        private static readonly Regex AllowedCharactersRegex = new Regex(@"^\+?[0-9 .\-()]+$", RegexOptions.Compiled);

        private static readonly Regex SeparatorsRegex = new Regex(@"[ .\-()]", RegexOptions.Compiled);

        private static readonly Regex InternationalRegex = new Regex(@"^[1-9][0-9]{7,14}$", RegexOptions.Compiled);

        private static readonly Regex NationalRegex = new Regex(@"^0[1-9][0-9]{8}$", RegexOptions.Compiled);

        #endregion

        #region Public methods

        /// <summary>
        /// To know if a value is a valid phone number
        /// </summary>
        /// <param name="value">The phone number</param>
        /// <returns>True when the number is valid</returns>
        public bool IsValid(string value)
        {
            if (value.IsNullOrEmpty())
            {
                return false;
            }
            var number = value.Trim();
            if (!AllowedCharactersRegex.IsMatch(number) || number.Count(a => a == '(') != number.Count(a => a == ')'))
            {
                return false;
            }
            var digits = SeparatorsRegex.Replace(number, string.Empty);
            if (digits.StartsWith("+"))
            {
                return InternationalRegex.IsMatch(digits.Substring(1));
            }
            if (digits.StartsWith("00"))
            {
                return InternationalRegex.IsMatch(digits.Substring(2));
            }
            return NationalRegex.IsMatch(digits);
        }

        #endregion
    }
}

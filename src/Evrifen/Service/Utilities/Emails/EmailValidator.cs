using System.Text.RegularExpressions;

namespace Evrifen.Service.Utilities.Emails
{
    /// <summary>
    /// Validator of an email address: a local part of letters, digits and the signs allowed by RFC 5322 (dots not leading,
    /// trailing nor doubled), an @, then a domain name of labels of letters, digits and hyphens ending with a top level domain of 2 letters or more
    /// </summary>
    public class EmailValidator : IValidator
    {
        #region Attributes

        private const int MaxLength = 254;

        private static readonly Regex EmailRegex = new Regex(
            @"^[A-Za-z0-9!#$%&'*+/=?^_`{|}~-]+(\.[A-Za-z0-9!#$%&'*+/=?^_`{|}~-]+)*@([A-Za-z0-9]([A-Za-z0-9-]{0,61}[A-Za-z0-9])?\.)+[A-Za-z]{2,63}$",
            RegexOptions.Compiled | RegexOptions.CultureInvariant);

        #endregion

        #region Public methods

        /// <summary>
        /// To know if a value is a valid email address
        /// </summary>
        /// <param name="value">The email address</param>
        /// <returns>True when the address is valid</returns>
        public bool IsValid(string value)
        {
            if (value.IsNullOrEmpty())
            {
                return false;
            }
            var email = value.Trim();
            if (email.Length > MaxLength || email.IndexOf('@') > 64)
            {
                return false;
            }
            return EmailRegex.IsMatch(email);
        }

        #endregion
    }
}

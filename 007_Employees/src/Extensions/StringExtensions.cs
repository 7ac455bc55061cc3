using System;
using System.Text.RegularExpressions;

namespace Employees.Extensions
{
    /// <summary>
    /// Checks on text typed into the employee forms.
    /// </summary>
    public static class StringExtensions
    {
        /// <summary>
        /// True when the text is one well-formed e-mail address; blank text is not.
        /// </summary>
        public static bool IsValidEmail(this string emailaddress)
        {
            if (string.IsNullOrWhiteSpace(emailaddress))
            {
                return false;
            }

            try
            {
                return Regex.IsMatch(emailaddress,
                    @"^(?(\"")(\"".+?(?<!\\)\""@)|(([0-9a-z_]((\.(?!\.))|[-!#\$%&'\*\+/=\?\^`\{\}\|~\w])*)(?<=[0-9a-z_])@))" +
                    @"(?(\[)(\[(\d{1,3}\.){3}\d{1,3}\])|(([0-9a-z][-\w]*[0-9a-z]*\.)+[a-z0-9][\-a-z0-9]{0,22}[a-z0-9]))$",
                    RegexOptions.IgnoreCase, TimeSpan.FromMilliseconds(250));
            }
            catch (RegexMatchTimeoutException)
            {
                return false;
            }
        }
    }
}

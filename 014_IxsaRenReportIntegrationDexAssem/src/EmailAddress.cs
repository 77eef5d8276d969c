/*
 * Checks an email address in two passes. First, the domain after the first "@" is converted to its
 * ASCII (IDN) form; a domain that cannot be converted makes the address invalid. Then the
 * converted address is matched against a format pattern. DomainMapper reports conversion failure
 * through a static flag that IsValid resets on each call.
 */
using System;
using System.Text.RegularExpressions;
using System.Net.Mail;

namespace IxsaRen.ReportIntegration.DexAssembly
{
    public static class EmailAddress
    {
        /// <summary>
        /// Written by DomainMapper while Regex.Replace is running, and read by IsValid right
        /// afterwards.
        /// </summary>
        private static bool invalid;

        public static bool IsValid(string emailAddress)
        {
            invalid = false;

            if (string.IsNullOrWhiteSpace(emailAddress))
            {
                return false;
            }

            // Use IdnMapping class to convert Unicode domain names.
            emailAddress = Regex.Replace(emailAddress, @"(@)(.+)$", DomainMapper);

            if (invalid)
            {
                return false;
            }

            // Return true if str is in valid e-mail format.
            return Regex.IsMatch(emailAddress,
                   @"^(?(\"")(\""[^\""]+?\""@)|(([0-9a-z]((\.(?!\.))|[-!#\$%&'\*\+/=\?\^`\{\}\|~\w])*)(?<=[0-9a-z])@))" +
                   @"(?(\[)(\[(\d{1,3}\.){3}\d{1,3}\])|(([0-9a-z][-\w]*[0-9a-z]*\.)+[a-z0-9]{2,17}))$",
                   RegexOptions.IgnoreCase);
        }

        private static string DomainMapper(Match match)
        {
            // IdnMapping class with default property values.
            var idn = new System.Globalization.IdnMapping();

            string domainName = match.Groups[2].Value;

            try
            {
                domainName = idn.GetAscii(domainName);
            }
            catch (ArgumentException)
            {
                invalid = true;
            }

            return match.Groups[1].Value + domainName;
        }
    }
}

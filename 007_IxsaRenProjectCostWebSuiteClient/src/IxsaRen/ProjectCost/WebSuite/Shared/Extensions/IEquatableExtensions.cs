/*
 * Builds a comparison key from values joined by tabs. Strings are trimmed and lower-cased,
 * DateTime values use the round-trip "o" format, and other values use ToString.
 */
using System;
using System.Diagnostics;
using System.Globalization;
using System.Text;

namespace IxsaRen.ProjectCost.WebSuite.Shared.Extensions
{
    [DebuggerStepThrough]
    internal static class IEquatableExtensions
    {
        internal static string GetKey<T>(this IEquatable<T> thisValue, params object[] values)
        {
            // No values gives an empty string.
            if (values == null || values.Length == 0)
            {
                return String.Empty;
            }

            var sb = new StringBuilder();
            bool firstRun = true;
            
            foreach (var value in values)
            {
                if (!firstRun)
                {
                    sb.Append('\t');
                }
                else
                {
                    firstRun = false;
                }

                var stringValue = value as String;
                var dateTimeValue = value as DateTime?;

                if (stringValue != null)
                {
                    sb.Append(stringValue.Trim().ToLowerInvariant());
                }
                else if (dateTimeValue.HasValue)
                {
                    // "o" keeps fractional seconds and the Kind offset, so values that differ only
                    // in those parts get different keys.
                    sb.Append(dateTimeValue.Value.ToString("o", CultureInfo.InvariantCulture));
                }
                else if (value != null)
                {
                    // A null value adds nothing but keeps its tab, so positions stay aligned: " Ab
                    // ", null, 5 gives "ab\t\t5".
                    sb.Append(value.ToString());
                }
            }

            return sb.ToString();
        }
    }
}

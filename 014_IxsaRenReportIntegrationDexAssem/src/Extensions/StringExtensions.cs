using System;
using System.ComponentModel.DataAnnotations;
using System.Diagnostics;
using System.Linq;

namespace IxsaRen.ReportIntegration.DexAssembly.Extensions
{
    [DebuggerStepThrough]
    public static class StringExtensions
    {
        /// <summary>
        /// The value, or the default's text when the value is null, empty or whitespace.
        /// </summary>
        public static string DefaultIfEmpty(this string value, object defaultValue)
        {
            return string.IsNullOrWhiteSpace(value) ? defaultValue?.ToString() : value;
        }

        /// <summary>
        /// Replaces every CRLF, CR and LF with the given line ending.
        /// </summary>
        public static string ReplaceLineEndings(this string value, LineEnding newLineEnding)
        {
            if (value == null)
            {
                throw new ArgumentNullException(nameof(value));
            }

            var lf = value.Replace("\r\n", "\n").Replace('\r', '\n');
            switch (newLineEnding)
            {
                case LineEnding.Cr:
                    return lf.Replace('\n', '\r');
                case LineEnding.CrLf:
                    return lf.Replace("\n", "\r\n");
                case LineEnding.Lf:
                    return lf;
                default:
                    throw new ArgumentException("Invalid LineEnding", nameof(newLineEnding));
            }
        }

        /// <summary>
        /// The enum member whose DisplayAttribute Name (or member name) equals the value, ignoring
        /// case; the default when none does.
        /// </summary>
        public static TEnum ToEnumByDisplayNameOrDefault<TEnum>(this string value, TEnum defaultValue) where TEnum : struct
        {
            if (!string.IsNullOrWhiteSpace(value))
            {
                foreach (var field in typeof(TEnum).GetFields().Where(f => f.IsStatic))
                {
                    var display = (DisplayAttribute)Attribute.GetCustomAttribute(field, typeof(DisplayAttribute));
                    if (string.Equals(display?.Name ?? field.Name, value.Trim(), StringComparison.OrdinalIgnoreCase))
                    {
                        return (TEnum)field.GetValue(null);
                    }
                }
            }
            return defaultValue;
        }

        /// <summary>
        /// Cuts the value to maxLength characters; null stays null.
        /// </summary>
        public static string Truncate(this string value, int maxLength)
        {
            return value != null && value.Length > maxLength ? value.Substring(0, maxLength) : value;
        }

        /// <summary>
        /// Parses a version with fieldCount (2 to 4) fields, missing ones as 0; an unreadable value
        /// gives 0.0.0.
        /// </summary>
        public static Version ToVersion(this string value, int fieldCount)
        {
            if (!Version.TryParse(value?.Trim(), out var version))
            {
                version = new Version(0, 0);
            }
            switch (fieldCount)
            {
                case 2:
                    return new Version(version.Major, version.Minor);
                case 3:
                    return new Version(version.Major, version.Minor, Math.Max(version.Build, 0));
                case 4:
                    return new Version(version.Major, version.Minor, Math.Max(version.Build, 0), Math.Max(version.Revision, 0));
                default:
                    throw new ArgumentOutOfRangeException(nameof(fieldCount));
            }
        }
    }
}

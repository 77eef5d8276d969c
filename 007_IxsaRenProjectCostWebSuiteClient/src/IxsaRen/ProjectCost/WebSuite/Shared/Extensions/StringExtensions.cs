using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Text.RegularExpressions;

namespace IxsaRen.ProjectCost.WebSuite.Shared.Extensions
{
    [DebuggerStepThrough]
    internal static class StringExtensions
    {

        #region Internal Methods

        // Simple SHA1 hashing function to generate lookup keys for strings that would otherwise exceed the 900-byte key/rowkey size limits

        // http://blogs.msdn.com/b/csharpfaq/archive/2006/10/09/how-do-i-calculate-a-sha-1-hash-of-a-string.aspx
        // http://msdn.microsoft.com/en-us/library/system.security.cryptography.hashalgorithm.aspx
        // http://social.msdn.microsoft.com/Forums/en/csharplanguage/thread/fe62f8a7-2f0c-4b1e-ac70-fc90b5f2a7b8

        /// <summary>
        /// Returns the SHA-1 hash code of the current <see cref="String"/>.
        /// </summary>
        /// <returns>The SHA-1 hash code of the current <see cref="String"/>.</returns>
        internal static string GetHexHashCode(this string value)
        {
            // The result is always 40 uppercase hex characters (20 hash bytes, each written as 2
            // digits), whatever the input length. This fixed size is what keeps keys under the
            // size limit.
            using (
                SHA1Managed sha1 = new SHA1Managed()
                )
            {
                UTF8Encoding encoding = new UTF8Encoding();

                // This is one implementation of the abstract class SHA1.
                byte[] hash = sha1.ComputeHash(encoding.GetBytes(value));

                // BitConverter writes bytes as "AB-CD-..."; removing the dashes yields the compact
                // uppercase hex key.
                return BitConverter.ToString(hash).Replace("-", string.Empty);
            }
        }

        /// <summary>
        /// Replace line endings with specified line ending.
        /// </summary>
        /// <param name="newLineEnding">The new line ending.</param>
        /// <exception cref="System.ArgumentNullException">value</exception>
        /// <exception cref="System.ArgumentException">Invalid LineEnding;newLineEnding</exception>
        internal static string ReplaceLineEndings(this string value, LineEnding newLineEnding)
        {
            if (value == null)
            {
                throw new ArgumentNullException("value");
            }

            switch (newLineEnding)
            {
                // Collapsing "\r\n" first matters. If '\n' were replaced first, each CRLF would
                // become two line breaks.
                case LineEnding.Cr:
                    return value
                        .Replace("\r\n", "\r")
                        .Replace('\n', '\r');
                // Everything is normalised to a lone CR before CR is expanded to CRLF. Expanding
                // directly would turn an existing "\r\n" into "\r\n\n".
                case LineEnding.CrLf:
                    return value
                        .Replace("\r\n", "\r")
                        .Replace('\n', '\r')
                        .Replace("\r", "\r\n");
                case LineEnding.Lf:
                    return value
                        .Replace("\r\n", "\n")
                        .Replace('\r', '\n');
                default:
                    throw new ArgumentException("Invalid LineEnding", "newLineEnding");
            }
        }

        /// <summary>
        /// Replace line endings with specified new line ending.
        /// </summary>
        /// <param name="newLineEnding">The new line ending.</param>
        /// <exception cref="System.ArgumentNullException">value</exception>
        /// <exception cref="System.ArgumentNullException">newLineEnding</exception>
        internal static string ReplaceLineEndings(this string value, string newLineEnding)
        {
            if (value == null)
            {
                throw new ArgumentNullException("value");
            }
            if (newLineEnding == null)
            {
                throw new ArgumentNullException("newLineEnding");
            }

            // The three standard endings go through the enum overload, so CRLF pairs count as one
            // break.
            if (newLineEnding.Equals("\r"))
            {
                return value.ReplaceLineEndings(LineEnding.Cr);
            }
            else if (newLineEnding.Equals("\r\n"))
            {
                return value.ReplaceLineEndings(LineEnding.CrLf);
            }
            else if (newLineEnding.Equals("\n"))
            {
                return value.ReplaceLineEndings(LineEnding.Lf);
            }
            else // Unrecognized line ending; replace both CRLF and CR/LF independently to preserve empty lines
            {
                // The replacements run in this order, so "\r\n" becomes one newLineEnding, and any
                // remaining lone CR or LF also becomes one.
                return value
                    .Replace("\r\n", newLineEnding)
                    .Replace("\r", newLineEnding)
                    .Replace("\n", newLineEnding);
            }
        }

        /// <summary>
        /// length must be positive: zero never advances the loop, and a negative value makes
        /// Substring throw. The last chunk may be shorter, for example "abcdefg" with 3 gives
        /// "abc", "def", "g". An empty string yields nothing.
        /// </summary>
        internal static IEnumerable<string> Split(this string value, int length)
        {
            if (value == null)
            {
                throw new ArgumentNullException("value");
            }

            for (int index = 0; index < value.Length; index += length)
            {
                yield return value.Substring(index, Math.Min(length, value.Length - index));
            }
        }

        // http://sharepoint.stackexchange.com/a/39145
        // http://msdn.microsoft.com/en-us/library/aa356986.aspx
        internal static IEnumerable<string> SplitFileTypeList(this string list)
        {
            // Every character except ASCII letters, digits, commas and spaces is stripped before
            // splitting, so ".PDF; *.Doc" becomes "pdf", "doc". A null list yields an empty
            // sequence. Duplicates are removed after lowercasing.
            return Regex
                .Replace(
                    list ?? string.Empty,
                    "[^a-zA-Z0-9, ]",
                    string.Empty
                    )
                .ToLowerInvariant()
                .Split(new char[] { ',', ' ' }, StringSplitOptions.RemoveEmptyEntries)
                .Select(s => s.Trim())
                .Distinct();
        }

        internal static bool? ToBoolean(this string value)
        {
            bool result;
            // Null, empty and unrecognised text all count as a failed parse here and in the other
            // To* overloads.
            if (!bool.TryParse(value, out result))
            {
                return null;
            }
            return result;
        }

        internal static bool ToBoolean(this string value, bool defaultValue)
        {
            bool result;
            if (!bool.TryParse(value, out result))
            {
                return defaultValue;
            }
            return result;
        }

        internal static bool ToBooleanOrDefault(this string value)
        {
            bool result;
            if (!bool.TryParse(value, out result))
            {
                return false;
            }
            return result;
        }

        internal static decimal? ToDecimal(this string value)
        {
            decimal result;
            // Parsing uses the current culture, so the decimal separator depends on the user's
            // settings.
            if (!decimal.TryParse(value, out result))
            {
                return null;
            }
            return result;
        }

        internal static decimal? ToDecimal(this string value, int roundTo)
        {
            decimal result;
            if (!decimal.TryParse(value, out result))
            {
                return null;
            }
            return DecimalExtensions.RoundTo(result, roundTo);
        }

        internal static decimal ToDecimalOrDefault(this string value)
        {
            decimal result;
            if (!decimal.TryParse(value, out result))
            {
                return 0M;
            }
            return result;
        }

        internal static decimal ToDecimalOrDefault(this string value, int roundTo)
        {
            decimal result;
            if (!decimal.TryParse(value, out result))
            {
                // The default zero still goes through RoundTo, so failed and successful parses are
                // rounded the same way.
                return DecimalExtensions.RoundTo(0M, roundTo);
            }
            return DecimalExtensions.RoundTo(result, roundTo);
        }

        internal static TEnum? ToEnum<TEnum>(this string value) where TEnum : struct
        {
            // The struct constraint cannot restrict TEnum to enums, so the check runs at call
            // time. It throws before parsing is attempted.
            if (!typeof(TEnum).IsEnum)
            {
                throw new ArgumentException("Not an enum type", "value");
            }
            TEnum result;
            // Enum.TryParse also accepts numeric strings, including numbers with no named member.
            if (!Enum.TryParse<TEnum>(value, out result))
            {
                return null;
            }
            return result;
        }

        internal static TEnum ToEnum<TEnum>(this string value, TEnum defaultValue) where TEnum : struct
        {
            if (!typeof(TEnum).IsEnum)
            {
                throw new ArgumentException("Not an enum type", "value");
            }
            TEnum result;
            if (!Enum.TryParse<TEnum>(value, out result))
            {
                return defaultValue;
            }
            return result;
        }

        internal static TEnum ToEnumOrDefault<TEnum>(this string value) where TEnum : struct
        {
            if (!typeof(TEnum).IsEnum)
            {
                throw new ArgumentException("Not an enum type", "value");
            }
            TEnum result;
            if (!Enum.TryParse<TEnum>(value, out result))
            {
                // default(TEnum) is the value 0, which may not be a defined member of the enum.
                return default(TEnum);
            }
            return result;
        }

        internal static int? ToInt(this string value)
        {
            int result;
            if (!int.TryParse(value, out result))
            {
                return null;
            }
            return result;
        }

        internal static int ToInt(this string value, int defaultValue)
        {
            int result;
            if (!int.TryParse(value, out result))
            {
                return defaultValue;
            }
            return result;
        }

        internal static int ToIntOrDefault(this string value)
        {
            int result;
            if (!int.TryParse(value, out result))
            {
                return 0;
            }
            return result;
        }

        internal static string ToTransactionDescription(this string value)
        {
            if (value != null)
            {
                // Only the first non-blank wrapped line of up to 60 characters is kept. Any
                // remaining text is dropped.
                string[] valueLines = value.Trim().WordWrap(60, RemoveEmptyLines.All).ToArray();
                if (valueLines.Length > 0)
                {
                    return valueLines[0];
                }
            }
            return string.Empty;
        }

        internal static Version ToVersion(this string value)
        {
            Version version;
            if (!Version.TryParse(value, out version))
            {
                // A failed parse yields 0.0, in which Build and Revision are -1.
                return new Version(0, 0);
            }
            return version;
        }

        internal static Version ToVersion(this string value, int fieldCount)
        {
            // Only 2, 3 or 4 fields are accepted, matching the Version constructors used below.
            if (fieldCount < 2 || fieldCount > 4)
            {
                throw new ArgumentOutOfRangeException("fieldCount", String.Format("{0} is less than 2 or greater than 4.", "fieldCount"));
            }
            Version version = value.ToVersion();
            switch (fieldCount)
            {
                case 2:
                    return new Version(version.Major, version.Minor);
                case 3:
                    // Max clamps the -1 of an unset Build to 0, because the constructor rejects
                    // negative components. For example "1.2" with 3 fields gives 1.2.0.
                    return new Version(version.Major, version.Minor, Math.Max(version.Build, 0));
                case 4:
                default:
                    return new Version(version.Major, version.Minor, Math.Max(version.Build, 0), Math.Max(version.Revision, 0));
            }
        }

        /// <summary>
        /// Returns a value indicating if a string is longer than a specified length, and, if so, returns a specified-lengthed portion of the string.
        /// </summary>
        /// <param name="maxLength">
        /// The maximum length of the returned <see cref="String"/>.
        /// If zero, returns an empty <see cref="String"/> regardless of the length of the string.
        /// If negative, the maximum length of the string refurned will be the absolute value of <paramref name="maxLength"/> as if counting from the end of the string; otherwise, the maximum length is counted from the beginning of the string.
        /// </param>
        /// <returns>
        /// The original string if it does not exceed <paramref name="maxLength"/>; otherwise, a string of <paramref name="maxLength"/> characters beginning with the first character of the original string.
        /// If <paramref name="maxLength"/> is negative, counts back from the last character of the original string.
        /// </returns>
        internal static string Truncate(this string value, int maxLength)
        {
            if (value == null)
            {
                return null;
            }
            if (maxLength < 0)
            {
                // A negative maxLength keeps the tail. For example "abcdef" with -2 gives "ef".
                // Strings no longer than the limit are returned unchanged, and zero gives an empty
                // string.
                return value.Length > -maxLength ? value.Substring(value.Length + maxLength, -maxLength) : value;
            }
            else
            {
                return value.Length > maxLength ? value.Substring(0, maxLength) : value;
            }
        }

        // http://codereview.stackexchange.com/q/8143
        // http://www.devarticles.com/c/a/C-Sharp/Creating-User-Defined-Extension-Methods-in-CSharp-3/4/

        /// <summary>
        /// Wraps the text in this string at the specified width, and returns the text distributed in one or more lines, as a <see cref="T:System.Collections.Generic.IEnumerable`1"/>
        /// </summary>
        /// <param name="width">The length of each output line.</param>
        /// <returns>The wrapped text in this string, as a <see cref="T:System.Collections.Generic.IEnumerable`1"/>.</returns>
        internal static IEnumerable<string> WordWrap(this string value, int width)
        {
            return value.WordWrap(width, RemoveEmptyLines.None);
        }

        /// <summary>
        /// Wraps the text in this string at the specified width, and returns the text distributed in one or more lines, as a <see cref="T:System.Collections.Generic.IEnumerable`1"/>
        /// </summary>
        /// <param name="width">The length of each output line.</param>
        /// <returns>The wrapped text in this string, as a <see cref="T:System.Collections.Generic.IEnumerable`1"/>.</returns>
        internal static IEnumerable<string> WordWrap(this string value, int width, RemoveEmptyLines removeEmptyLines)
        {
            // width must be at least 1, because a break point is searched backwards from index
            // width.
            List<string> lines = new List<string>();
            if (value == null)
            {
                throw new ArgumentNullException("value");
            }

            // Normalising every ending to a lone CR makes each line break a single character to
            // search for. Tabs become spaces so they count as break points.
            value = value.ReplaceLineEndings(LineEnding.Cr).Replace('\t', ' ');
            int nextn;
            for (int n = 0; n < value.Length; n = nextn)
            {
                var eol = value.IndexOf("\r", n);
                if (eol == -1)
                {
                    nextn = eol = value.Length;
                }
                else
                {
                    nextn = eol + "\r".Length;
                }

                // An empty source line (two adjacent breaks) produces one empty output line,
                // keeping blank lines in place.
                if (eol > n)
                {
                    do
                    {
                        int len = eol - n;
                        if (len > width)
                        {
                            // Keep n characters
                            int i;
                            // Scans back from position width, which is inside the line because len
                            // > width, for the last whitespace where the line can break.
                            for (i = width; i >= 0 && !char.IsWhiteSpace(value[n + i]); i--)
                            {
                            }
                            if (i >= 0)
                            {
                                // Trailing whitespace before the break is skipped so the emitted
                                // line ends on text. For example "ab cd" with width 3 yields "ab",
                                // then "cd".
                                for (; i >= 0 && char.IsWhiteSpace(value[n + i]); i--)
                                {
                                }
                                len = i + 1;
                            }
                            else
                            {
                                // No whitespace within width: the word is split hard at exactly
                                // width characters.
                                len = width;
                            }
                        }
                        lines.Add(value.Substring(n, len).Trim());
                        n += len;
                        // Whitespace after a break is skipped so the next line does not start with
                        // spaces.
                        while (n < eol)
                        {
                            if (!char.IsWhiteSpace(value[n]))
                            {
                                break;
                            }
                            else
                            {
                                n++;
                            }
                        }
                    } while (eol > n);
                }
                else
                {
                    lines.Add(string.Empty);
                }
            }

            // Trim empty lines surrounding text as requested via options
            if (removeEmptyLines != RemoveEmptyLines.None)
            {
                // Walks from the end so RemoveAt does not shift indexes still to be visited.
                // Trailing stops at the last non-blank line, and any other option removes every
                // blank line.
                for (int index = lines.Count - 1; index >= 0; index--)
                {
                    // Remove all empty whitespace lines
                    if (string.IsNullOrWhiteSpace(lines[index]))
                    {
                        lines.RemoveAt(index);
                    }
                    else if (removeEmptyLines == RemoveEmptyLines.Trailing) // Trim all whitespace lines from the end of the result
                    {
                        break;
                    }
                }
            }

            return lines;
        }


        #endregion Internal Methods

    }
}

/*
 * Rounds, formats and compares decimals in the invariant culture, using custom format strings such
 * as "0.00" or "0.00##" built from place counts. The zeroReturnsEmptyString overloads use RoundTo
 * at the displayed precision to decide whether a value shows as zero.
 */
using System;
using System.Diagnostics;
using System.Globalization;

namespace IxsaRen.ProjectCost.WebSuite.Shared.Extensions
{
    [DebuggerStepThrough]
    internal static class DecimalExtensions
    {
        internal static decimal AbsMin(decimal value1, decimal value2)
        {
            // On equal magnitudes value1 wins, so AbsMin(-3, 3) returns -3.
            return Math.Abs(value1) <= Math.Abs(value2) ? value1 : value2;
        }

        internal static decimal RoundTo(this decimal value, int decimals)
        {
            // Scales by 10^decimals, adds a half with the value's sign and truncates, which rounds
            // half away from zero. Example: 2.345 to 2 places is 234.5 + 0.5 = 235, giving 2.35;
            // -2.345 gives -235, so -2.35.
            decimal d = Convert.ToDecimal(Math.Pow(10, decimals));
            int sign = Math.Sign(value);
            return decimal.Truncate(value * d + 0.5M * sign) / d;
        }

        internal static bool StringEquals(this decimal thisValue, decimal value)
        {
            // Decimal keeps its scale in ToString, so 1.0 and 1.00 compare unequal here even
            // though == treats them as equal.
            return thisValue.ToString(CultureInfo.InvariantCulture).Equals(value.ToString(CultureInfo.InvariantCulture));
        }

        internal static decimal Sum(this decimal[] value)
        {
            if (value == null)
            {
                throw new ArgumentNullException("value");
            }

            // An empty array sums to 0.
            decimal sum = 0;
            foreach (decimal element in value)
            {
                sum += element;
            }

            return sum;
        }

        internal static decimal SyncSignWith(this decimal value, decimal syncValue)
        {
            // Zero counts as positive: 5 synced with -2 gives -5, and -5 synced with 0 gives 5.
            return Math.Abs(value) * (syncValue < 0 ? -1 : 1);
        }

        internal static decimal ToDecimalPlaces(this decimal value, int decimalPlaces)
        {
            string placesFormat = "0." + new string('0', decimalPlaces);
            // Goes through text so the result carries exactly decimalPlaces digits of scale; 2.5
            // at 2 places becomes 2.50.
            return decimal.Parse(value.ToString(placesFormat, CultureInfo.InvariantCulture), CultureInfo.InvariantCulture);
        }

        internal static decimal ToDecimalPlaces(this decimal value, int minDecimalPlaces, int maxDecimalPlaces)
        {
            // Math.Max prevents a negative count, which new string would reject, when max is below
            // min. Example: min 2 and max 4 give "0.00##", which turns 1.5 into 1.50 and 1.23456
            // into 1.2346.
            string placesFormat = "0." + new string('0', minDecimalPlaces) + new string('#', Math.Max(0, maxDecimalPlaces - minDecimalPlaces));
            return decimal.Parse(value.ToString(placesFormat, CultureInfo.InvariantCulture), CultureInfo.InvariantCulture);
        }

        internal static string ToString(this decimal value, int decimalPlaces)
        {
            string placesFormat = "0." + new string('0', decimalPlaces);
            return value.ToString(placesFormat, CultureInfo.InvariantCulture);
        }

        internal static string ToString(this decimal value, int decimalPlaces, bool zeroReturnsEmptyString)
        {
            // The check rounds to the same number of places as the output, so 0.004 at 2 places
            // returns an empty string instead of "0.00".
            if (zeroReturnsEmptyString && value.RoundTo(decimalPlaces) == 0)
            {
                return string.Empty;
            }

            string placesFormat = "0." + new string('0', decimalPlaces);
            return value.ToString(placesFormat, CultureInfo.InvariantCulture);
        }

        internal static string ToString(this decimal value, int decimalPlaces, string currencySymbol, bool zeroReturnsEmptyString)
        {
            if (zeroReturnsEmptyString && value.RoundTo(decimalPlaces) == 0)
            {
                return string.Empty;
            }

            string placesFormat = "0." + new string('0', decimalPlaces);
            return currencySymbol + value.ToString(placesFormat, CultureInfo.InvariantCulture);
        }


        internal static string ToString(this decimal value, int minDecimalPlaces, int maxDecimalPlaces)
        {
            string placesFormat = "0." + new string('0', minDecimalPlaces) + new string('#', Math.Max(0, maxDecimalPlaces - minDecimalPlaces));
            return value.ToString(placesFormat, CultureInfo.InvariantCulture);
        }

        internal static string ToString(this decimal value, int minDecimalPlaces, int maxDecimalPlaces, bool zeroReturnsEmptyString)
        {
            // Uses maxDecimalPlaces, the finest precision this format can show.
            if (zeroReturnsEmptyString && value.RoundTo(maxDecimalPlaces) == 0)
            {
                return string.Empty;
            }

            string placesFormat = "0." + new string('0', minDecimalPlaces) + new string('#', Math.Max(0, maxDecimalPlaces - minDecimalPlaces));
            return value.ToString(placesFormat, CultureInfo.InvariantCulture);
        }
    }
}

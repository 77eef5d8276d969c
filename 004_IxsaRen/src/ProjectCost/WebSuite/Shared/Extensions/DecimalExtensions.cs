/*
 * Decimal helpers for choosing by magnitude, rounding, summing, copying a sign and formatting with
 * the invariant culture. Fixed formats are built as "0." followed by one '0' for each required
 * place. Ranged formats then add one '#' for each optional place up to the maximum. The
 * zeroReturnsEmptyString overloads round away from zero first and return an empty string when the
 * result is zero.
 */
using System;
using System.Diagnostics;
using System.Globalization;

namespace IxsaRen.ProjectCost.WebSuite.Shared.Extensions {
  [DebuggerStepThrough]
  internal static class DecimalExtensions {
    /// <summary>
    /// Return the decimal number that has the smallest value.
    /// </summary>
    /// <param name="value1">Number 1</param>
    /// <param name="value2">Number 2</param>
    /// <returns>
    /// Returns the smallest absolute value of both numbers as the same sign as the number.
    /// e.g. abs(-1) &lt; abs(5), abs(10) &lt; abs(-12)
    /// </returns>
    internal static decimal AbsMin(decimal value1, decimal value2) {
      // Ties go to value1, so AbsMin(-3, 3) returns -3.
      return (Math.Abs(value1) <= Math.Abs(value2)) ? value1 : value2;
    }

    internal static decimal RoundTo(this decimal value, int decimals) {
      // Midpoints round away from zero: 2.345 to 2 places gives 2.35 and -2.345 gives -2.35,
      // rather than the banker's rounding that decimal.Round uses by default.
      return decimal.Round(value, decimals, MidpointRounding.AwayFromZero);
    }

    internal static bool StringEquals(this decimal thisValue, decimal value) {
      // Compares text rather than value, so trailing zeros count: 1.0 and 1.00 are equal as
      // decimals but not here.
      return thisValue.ToString(CultureInfo.InvariantCulture)
          .Equals(value.ToString(CultureInfo.InvariantCulture));
    }

    internal static decimal Sum(this decimal[] value) {
      if (value == null)
        throw new ArgumentNullException("value");

      // Starts at zero, so an empty array sums to 0. A total beyond the decimal range throws
      // OverflowException.
      var sum = new decimal();

      foreach (var dec in value)
        sum += dec;

      return sum;
    }

    /// <summary>
    /// Return value with the magnitude of <paramref name="value"/> but the sign of <paramref name="syncValue"/>.
    /// </summary>
    internal static decimal SyncSignWith(this decimal value, decimal syncValue) {
      // A zero syncValue counts as positive, so SyncSignWith(-4, 0) gives 4.
      return Math.Abs(value) * (syncValue < 0m ? -1m : 1m);
    }

    internal static decimal ToDecimalPlaces(this decimal value, int decimalPlaces) {
      // With decimalPlaces 2 the format is "0.00", so 3.14159 is formatted as "3.14" and parsed
      // back as 3.14, and 2 comes back as 2.00 with two stored places.
      var format = "0." + new string('0', decimalPlaces);

      return decimal.Parse(value.ToString(format, CultureInfo.InvariantCulture), CultureInfo.InvariantCulture);
    }

    internal static decimal ToDecimalPlaces(this decimal value, int minDecimalPlaces, int maxDecimalPlaces) {
      // Min 1 and max 3 give "0.0##", so 2 becomes 2.0 and 2.12345 becomes 2.123. A max below the
      // min adds no '#' places.
      var format = "0." + new string('0', minDecimalPlaces) + new string('#', Math.Max(0, maxDecimalPlaces - minDecimalPlaces));

      return decimal.Parse(value.ToString(format, CultureInfo.InvariantCulture), CultureInfo.InvariantCulture);
    }

    internal static string ToString(this decimal value, int decimalPlaces) {
      var format = "0." + new string('0', decimalPlaces);

      return value.ToString(format, CultureInfo.InvariantCulture);
    }

    internal static string ToString(this decimal value, int decimalPlaces, bool zeroReturnsEmptyString) {
      // The zero test uses the places actually shown, so 0.004 at 2 places gives an empty string
      // rather than "0.00".
      if (zeroReturnsEmptyString && RoundTo(value, decimalPlaces) == 0)
        return string.Empty;

      var format = "0." + new string('0', decimalPlaces);

      return value.ToString(format, CultureInfo.InvariantCulture);
    }

    internal static string ToString(this decimal value, int decimalPlaces, string currencySymbol, bool zeroReturnsEmptyString) {
      if (zeroReturnsEmptyString && RoundTo(value, decimalPlaces) == 0)
        return string.Empty;

      var format = "0." + new string('0', decimalPlaces);

      // The symbol is put in front as given, before any minus sign, so -5 with "$" and 2 places
      // gives "$-5.00".
      return currencySymbol + value.ToString(format, CultureInfo.InvariantCulture);
    }

    internal static string ToString(this decimal value, int minDecimalPlaces, int maxDecimalPlaces) {
      var format = "0." + new string('0', minDecimalPlaces) + new string('#', Math.Max(0, maxDecimalPlaces - minDecimalPlaces));

      return value.ToString(format, CultureInfo.InvariantCulture);
    }

    internal static string ToString(this decimal value, int minDecimalPlaces, int maxDecimalPlaces, bool zeroReturnsEmptyString) {
      // The zero test rounds to maxDecimalPlaces, the most digits that could appear, so 0.004 with
      // max 3 still prints.
      if (zeroReturnsEmptyString && RoundTo(value, maxDecimalPlaces) == 0)
        return string.Empty;

      var format = "0." + new string('0', minDecimalPlaces) + new string('#', Math.Max(0, maxDecimalPlaces - minDecimalPlaces));

      return value.ToString(format, CultureInfo.InvariantCulture);
    }
  }
}

/*
 * Date helpers that treat midnight on 1 January 1900 as the empty date. They convert between that
 * value and DateTime.MinValue, split a DateTime into a date part or into a time part placed on the
 * empty date, and map empty dates to null. Zero ticks, which is DateTime.MinValue, is read as
 * empty.
 */
using System;
using System.Diagnostics;

namespace IxsaRen.ProjectCost.WebSuite.Shared.Extensions {
  [DebuggerStepThrough]
  internal static class DateTimeExtensions {
    /// <summary>
    /// A new value on each call, at 00:00:00 with Kind Unspecified.
    /// </summary>
    internal static DateTime Empty {
      get { return new DateTime(1900, 1, 1); }
    }

    /// <summary>
    ///   Converts the empty date 01/01/1900 to the .NET default (i.e. DateTime.MinValue).
    /// </summary>
    internal static DateTime FromGpDate(this DateTime dateValue) {
      // Only the exact midnight value matches, so 10:30 on 1 January 1900 is returned unchanged.
      return dateValue == Empty ? DateTime.MinValue : dateValue;
    }

    internal static DateTime GetDate(this DateTime dateTimeValue) {
      // Zero ticks is DateTime.MinValue, which becomes the 1900 empty date rather than year 1. The
      // time is dropped and the Kind becomes Unspecified.
      if (dateTimeValue.Ticks == 0)
        return DateTimeExtensions.Empty;
      else
        return new DateTime(dateTimeValue.Year, dateTimeValue.Month, dateTimeValue.Day, 0, 0, 0);
    }

    /// <summary>
    /// Same rules as the non-nullable overload, except that null stays null.
    /// </summary>
    internal static DateTime? GetDate(this DateTime? dateTimeValue) {
      if (!dateTimeValue.HasValue)
        return null;
      if (dateTimeValue.Value.Ticks == 0)
        return DateTimeExtensions.Empty;
      return new DateTime(dateTimeValue.Value.Year, dateTimeValue.Value.Month, dateTimeValue.Value.Day, 0, 0, 0);
    }

    internal static DateTime GetTime(this DateTime dateTimeValue) {
      // Keeps whole hours, minutes and seconds on the empty date and drops milliseconds and Kind,
      // so a value at 14:25:09.750 becomes 14:25:09 on 1 January 1900.
      return new DateTime(1900, 1, 1, dateTimeValue.Hour, dateTimeValue.Minute, dateTimeValue.Second);
    }

    internal static DateTime? GetTime(this DateTime? dateTimeValue) {
      if (!dateTimeValue.HasValue)
        return null;
      return new DateTime(1900, 1, 1, dateTimeValue.Value.Hour, dateTimeValue.Value.Minute, dateTimeValue.Value.Second);
    }

    internal static bool IsEmpty(this DateTime dateTimeValue) {
      // Equals compares ticks only, so Kind does not matter, but any time of day other than
      // midnight makes the value non-empty.
      return dateTimeValue.Equals(DateTimeExtensions.Empty);
    }

    internal static DateTime ReplaceTime(this DateTime dateValue, DateTime timeValue) {
      // Takes the date from dateValue and the time from timeValue, to whole seconds. The result's
      // Kind is Unspecified.
      return new DateTime(dateValue.Year, dateValue.Month, dateValue.Day, timeValue.Hour, timeValue.Minute, timeValue.Second);
    }

    /// <summary>
    ///   Converts the .NET default date (i.e. DateTime.MinValue) to 01/01/1900.
    /// </summary>
    internal static DateTime ToGpDate(this DateTime dateValue) {
      // Inverse of FromGpDate, so the two methods map MinValue and the empty date back and forth.
      return dateValue == DateTime.MinValue ? DateTimeExtensions.Empty : dateValue;
    }

    internal static DateTime? ToNullIfEmpty(this DateTime dateValue) {
      // Compares only the date part, so any time on 1 January 1900 maps to null, and so does
      // MinValue through GetDate's zero-tick rule. Every other value is returned with its time
      // intact.
      return dateValue.GetDate() == DateTimeExtensions.Empty ? null : new DateTime?(dateValue);
    }

    internal static DateTime? ToNullIfEmpty(this DateTime? dateValue) {
      if (!dateValue.HasValue || dateValue.Value.GetDate() == DateTimeExtensions.Empty)
        return null;
      else
        return dateValue;
    }

    internal static DateTime ToUnspecifiedKind(this DateTime dateTimeValue) {
      // Only the Kind flag changes and the ticks stay the same, so no time-zone conversion
      // happens.
      return DateTime.SpecifyKind(dateTimeValue, DateTimeKind.Unspecified);
    }
  }
}

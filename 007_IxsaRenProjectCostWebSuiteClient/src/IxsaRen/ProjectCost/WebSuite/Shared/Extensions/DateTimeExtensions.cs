/*
 * Converts between DateTime.MinValue and a 1900-01-01 sentinel named Empty, splits values into
 * date and time parts, and maps empty dates to null. Values rebuilt through the DateTime
 * constructor lose their Kind and any sub-second part.
 */
using System;
using System.Diagnostics;

namespace IxsaRen.ProjectCost.WebSuite.Shared.Extensions
{
    [DebuggerStepThrough]
    internal static class DateTimeExtensions
    {
        internal static DateTime Empty
        {
            get
            {
                // Built fresh on each read. DateTime equality compares ticks and ignores Kind.
                return new DateTime(1900, 1, 1);
            }
        }

        internal static DateTime FromGpDate(this DateTime dateValue)
        {
            return dateValue != Empty ? dateValue : DateTime.MinValue;
        }

        internal static DateTime GetDate(this DateTime dateTimeValue)
        {
            // Ticks of 0 is DateTime.MinValue, which maps to Empty; every other value becomes
            // midnight of the same day.
            return dateTimeValue.Ticks != 0 ?
                       new DateTime(dateTimeValue.Year, dateTimeValue.Month, dateTimeValue.Day, 0, 0, 0) :
                       Empty;
        }

        internal static DateTime? GetDate(this DateTime? dateTimeValue)
        {
            if (!dateTimeValue.HasValue)
            {
                return null;
            }

            return dateTimeValue.Value.Ticks != 0 ?
                       (DateTime?)new DateTime(dateTimeValue.Value.Year, dateTimeValue.Value.Month, dateTimeValue.Value.Day, 0, 0, 0) :
                       Empty;
        }

        internal static DateTime GetTime(this DateTime dateTimeValue)
        {
            // Moves the hour, minute and second onto 1900-01-01, so 14:30:15.750 on any day
            // becomes 1900-01-01 14:30:15.
            return new DateTime(1900, 1, 1, dateTimeValue.Hour, dateTimeValue.Minute, dateTimeValue.Second);
        }

        internal static DateTime? GetTime(this DateTime? dateTimeValue)
        {
            if (!dateTimeValue.HasValue)
            {
                return null;
            }

            return new DateTime(1900, 1, 1, dateTimeValue.Value.Hour, dateTimeValue.Value.Minute, dateTimeValue.Value.Second);
        }

        internal static bool IsEmpty(this DateTime dateTimeValue)
        {
            // Exact match, so 1900-01-01 with any time of day is not empty here, while
            // ToNullIfEmpty ignores the time.
            return dateTimeValue.Equals(Empty);
        }

        internal static DateTime ReplaceTime(this DateTime dateValue, DateTime timeValue)
        {
            return new DateTime(dateValue.Year, dateValue.Month, dateValue.Day, timeValue.Hour, timeValue.Minute, timeValue.Second);
        }

        internal static DateTime ToGpDate(this DateTime dateValue)
        {
            return dateValue != DateTime.MinValue ? dateValue : Empty;
        }

        internal static DateTime? ToNullIfEmpty(this DateTime dateValue)
        {
            // Tests only the date part, so DateTime.MinValue and 1900-01-01 at any time both give
            // null. Other values are returned with their time intact.
            return GetDate(dateValue) != Empty ? (DateTime?)dateValue : null;
        }

        internal static DateTime? ToNullIfEmpty(this DateTime? dateValue)
        {
            return dateValue.HasValue && GetDate(dateValue.Value) != Empty ? dateValue : null;
        }

        internal static DateTime ToUnspecifiedKind(this DateTime dateTimeValue)
        {
            return DateTime.SpecifyKind(dateTimeValue, DateTimeKind.Unspecified);
        }
    }
}

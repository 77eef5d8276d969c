/*
 * Date helpers built around the sentinel Empty. ToGpDate and FromGpDate swap DateTime.MinValue and
 * Empty, and GetDate turns zero ticks into Empty. The rest split a value into a date part and a
 * time part placed on the Empty day, and round to the minute or second. None of the constructors
 * used here take a kind, so the results have Kind Unspecified.
 */
namespace IxsaRen.ProjectCost.WebSuite.Shared.Extensions
{
	using System;
	using System.Diagnostics;

	[ DebuggerStepThrough ]
	internal static class DateTimeExtensions
	{
		/// <summary>
		/// A property, so each read builds a new value. DateTime equality compares ticks only and
		/// ignores Kind, so any value with the same ticks matches Empty.
		/// </summary>
		internal static DateTime Empty => new DateTime( 1900 , 1 , 1 );

		internal static DateTime FromGpDate( this DateTime dateValue )
		{
			return dateValue == Empty ? DateTime.MinValue : dateValue;
		}

		internal static DateTime GetDate( this DateTime dateTimeValue )
		{
			// Zero ticks (MinValue) becomes Empty rather than staying at MinValue. Any other value
			// keeps its date at midnight, and milliseconds and Kind are dropped.
			return dateTimeValue.Ticks == 0 ? Empty : new DateTime( dateTimeValue.Year , dateTimeValue.Month , dateTimeValue.Day , 0 , 0 , 0 );
		}

		internal static DateTime? GetDate( this DateTime? dateTimeValue )
		{
			if( !dateTimeValue.HasValue )
			{
				return null;
			}

			if( dateTimeValue.Value.Ticks == 0 )
			{
				return Empty;
			}

			return new DateTime( dateTimeValue.Value.Year , dateTimeValue.Value.Month , dateTimeValue.Value.Day , 0 , 0 , 0 );
		}

		internal static DateTime GetTime( this DateTime dateTimeValue )
		{
			// Keeps hour, minute and second on the Empty day and drops milliseconds; for example,
			// 14:05:09.750 becomes 14:05:09.
			return new DateTime( 1900 , 1 , 1 , dateTimeValue.Hour , dateTimeValue.Minute , dateTimeValue.Second );
		}

		internal static DateTime? GetTime( this DateTime? dateTimeValue )
		{
			return !dateTimeValue.HasValue ? (DateTime?)null : new DateTime( 1900 , 1 , 1 , dateTimeValue.Value.Hour , dateTimeValue.Value.Minute , dateTimeValue.Value.Second );
		}

		internal static bool IsEmpty( this DateTime dateTimeValue )
		{
			return dateTimeValue.Equals( Empty );
		}

		internal static DateTime ReplaceTime( this DateTime dateValue , DateTime timeValue )
		{
			// Year, month and day come from dateValue, and hour, minute and second from timeValue;
			// the milliseconds of both are lost.
			return new DateTime( dateValue.Year , dateValue.Month , dateValue.Day , timeValue.Hour , timeValue.Minute , timeValue.Second );
		}

		internal static DateTime RoundToMinute( this DateTime value , RoundingMode mode = RoundingMode.Nearest )
		{
			// Starts from the value cut to whole minutes; 10:14:30 is cut to 10:14. Any mode not
			// handled below returns that cut value.
			DateTime result = new DateTime( value.Year , value.Month , value.Day , value.Hour , value.Minute , 0 );

			switch( mode )
			{
				case RoundingMode.Nearest:
					// Only whole seconds count: 10:14:30 goes to 10:15, but 10:14:29.999 stays at
					// 10:14.
					if( value.Second >= 30 )
					{
						result = result.AddMinutes( 1 );
					}

					break;
				case RoundingMode.Up:
					// Any whole second rounds up, so 10:14:01 becomes 10:15. Milliseconds alone
					// are ignored: 10:14:00.500 stays at 10:14.
					if( value.Second > 0 )
					{
						result = result.AddMinutes( 1 );
					}

					break;
			}

			return result;
		}

		internal static DateTime RoundToSecond( this DateTime value , RoundingMode mode = RoundingMode.Nearest )
		{
			// Cut to whole seconds; 08:00:00.500 becomes 08:00:01 under Nearest, and 08:00:00.001
			// becomes 08:00:01 under Up.
			DateTime result = new DateTime( value.Year , value.Month , value.Day , value.Hour , value.Minute , value.Second );

			switch( mode )
			{
				case RoundingMode.Nearest:
					if( value.Millisecond >= 500 )
					{
						result = result.AddSeconds( 1 );
					}

					break;
				case RoundingMode.Up:
					if( value.Millisecond > 0 )
					{
						result = result.AddSeconds( 1 );
					}

					break;
			}

			return result;
		}

		internal static DateTime ToGpDate( this DateTime dateValue )
		{
			// The inverse of FromGpDate, so a round trip restores MinValue. Other values pass
			// through unchanged.
			return dateValue == DateTime.MinValue ? Empty : dateValue;
		}

		internal static DateTime? ToNullIfEmpty( this DateTime dateValue )
		{
			// Only the date part is compared, so Empty at any time of day, and zero ticks, give
			// null. Other values are returned with their time intact.
			return GetDate( dateValue ) == Empty ? (DateTime?)null : dateValue;
		}

		internal static DateTime? ToNullIfEmpty( this DateTime? dateValue )
		{
			// A null input stays null.
			return dateValue.HasValue && GetDate( dateValue.Value ) != Empty ? dateValue : (DateTime?)null;
		}

		internal static DateTime ToUnspecifiedKind( this DateTime dateTimeValue )
		{
			// SpecifyKind relabels the Kind without shifting the clock value.
			return DateTime.SpecifyKind( dateTimeValue , DateTimeKind.Unspecified );
		}
	}
}

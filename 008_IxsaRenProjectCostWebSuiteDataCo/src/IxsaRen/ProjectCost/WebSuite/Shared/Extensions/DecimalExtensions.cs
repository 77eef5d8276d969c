using System;
using System.Diagnostics;
using System.Globalization;

namespace IxsaRen.ProjectCost.WebSuite.Shared.Extensions
{
	/// <summary>
	/// Rounding and invariant-culture formatting helpers for money and quantity values.
	/// </summary>
	[DebuggerStepThrough]
	internal static class DecimalExtensions
	{
		//**********************************************************************
		/// <summary>
		/// Returns the value among the two parameters that has the smaller
		/// absolute value.
		/// </summary>
		/// <param name="value1"></param>
		/// <param name="value2"></param>
		//**********************************************************************
		internal static decimal AbsMin( decimal value1, decimal value2 )
		{
			// On equal magnitudes the first argument wins, so AbsMin(-5, 5) returns -5.
			if( Math.Abs( value1 ) <= Math.Abs( value2 ) )
			{
				return value1;
			}

			return value2;
		}

		//**********************************************************************
		/// <summary>
		/// Defines new rounding method (AwayFromZero) for decimal datatype.
		/// </summary>
		/// <param name="value"></param>
		/// <param name="decimals"></param>
		//**********************************************************************
		internal static decimal RoundTo( this decimal value, int decimals )
		{
			// Math.Pow works in double; fine for small decimals counts, but large ones lose
			// exactness or overflow decimal.
			decimal multiplicator = Convert.ToDecimal( Math.Pow( 10, decimals ) );
			// Adding 0.5 with the value's sign before truncating rounds halves away from zero:
			// 2.345 to 2 places gives 234.5 + 0.5 = 235, so 2.35; -2.345 gives -2.35. Zero gets no
			// offset.
			int sign = Math.Sign( value );

			// value * multiplicator can overflow decimal for values near its limit, throwing
			// OverflowException.
			return Decimal.Truncate( ( value * multiplicator ) + ( (decimal)0.5 * sign ) ) / multiplicator;
		}

		//**********************************************************************
		/// <summary>
		/// True if decimal objects ToString values are equal.
		/// </summary>
		/// <param name="thisValue"></param>
		/// <param name="value"></param>
		//**********************************************************************
		internal static bool StringEquals( this decimal thisValue, decimal value )
		{
			// Compares text, so scale matters: 1.0 and 1.00 are equal as decimals but differ here.
			return thisValue.ToString( CultureInfo.InvariantCulture ).Equals( value.ToString( CultureInfo.InvariantCulture ) );
		}

		/// <summary>
		/// Sums the decimal values in the decimal[] using brute force.
		/// </summary>
		/// <param name="value">An array of decimal objects.</param>
		/// <returns>The sum of the values in the array.</returns>
		internal static decimal Sum( this decimal[] value )
		{
			if( value == null )
			{
				// A null array throws; an empty array returns 0.
				throw new ArgumentNullException( "value" );
			}

			decimal sum = 0;

			foreach( decimal decimalValue in value )
			{
				sum += decimalValue;
			}

			return sum;
		}

		//**********************************************************************
		/// <summary>
		/// Returns a decimal value with the same sign as the sync value,
		///		but with the absolute value of this value.
		/// </summary>
		/// <param name="value"></param>
		/// <param name="syncValue"></param>
		//**********************************************************************
		internal static decimal SyncSignWith( this decimal value, decimal syncValue )
		{
			// A zero or positive syncValue gives a positive result: SyncSignWith(-3, 0) returns 3.
			return Math.Abs( value ) * ( syncValue < 0 ? -1 : 1 );
		}

		//**********************************************************************
		/// <summary>
		/// Returns a decimal value with a maximum precision (decimal places) of
		///		decimalPlaces.
		/// </summary>
		/// <param name="value"></param>
		/// <param name="decimalPlaces"></param>
		//**********************************************************************
		internal static decimal ToDecimalPlaces( this decimal value, int decimalPlaces )
		{
			// Custom format strings round halves away from zero, so 1.005 with 2 places becomes
			// 1.01; the result keeps that scale, e.g. 1.00 for 1.
			string format = "0." + new string( '0', decimalPlaces );
			// Format and parse both use the invariant culture, so the '.' separator round-trips
			// under any current culture.
			return Decimal.Parse( value.ToString( format, CultureInfo.InvariantCulture ), CultureInfo.InvariantCulture );
		}

		//**********************************************************************
		/// <summary>
		/// Returns a decimal value with a maximum precision (decimal places) of
		///		maxDecimalPlaces.  In other words, this overload returns the
		///		decimal with the specified max decimal places, but it will only
		///		show the min number of decimal places.
		///		0.12345M with 1,2 would return 0.12
		/// </summary>
		/// <param name="value"></param>
		/// <param name="minDecimalPlaces"></param>
		/// <param name="maxDecimalPlaces"></param>
		//**********************************************************************
		internal static decimal ToDecimalPlaces( this decimal value, int minDecimalPlaces, int maxDecimalPlaces )
		{
			string format = "0.";

			format += new string( '0', minDecimalPlaces );
			// '#' places drop trailing zeros; a max below the min adds none, so the min governs.
			// 1.5 with 1,3 gives 1.5; 1.23456 gives 1.235.
			format += new string( '#', Math.Max( 0, maxDecimalPlaces - minDecimalPlaces ) );

			return Decimal.Parse( value.ToString( format, CultureInfo.InvariantCulture ), CultureInfo.InvariantCulture );
		}

		//**********************************************************************
		/// <summary>
		/// Returns a string representation of this decimal value with a maximum
		///		precision (decimal places) of decimalPlaces.
		/// </summary>
		/// <param name="value"></param>
		/// <param name="decimalPlaces"></param>
		//**********************************************************************
		internal static string ToString( this decimal value, int decimalPlaces )
		{
			// A decimalPlaces of 0 leaves a bare "0." format, which prints no fraction: 2.6 gives
			// "3".
			string format = "0." + new string( '0', decimalPlaces );
			return value.ToString( format, CultureInfo.InvariantCulture );
		}

		//**********************************************************************
		/// <summary>
		/// Returns an empty string if value equals zero after rounding to specified
		/// number of decimal places.Otherwise, a string representation of this
		/// decimal value with a  maximum precision (decimal places) of
		/// decimalPlaces will be returned.
		/// </summary>
		/// <param name="value"></param>
		/// <param name="decimalPlaces"></param>
		/// <param name="zeroReturnsEmptyString"></param>
		//**********************************************************************
		internal static string ToString( this decimal value, int decimalPlaces, bool zeroReturnsEmptyString )
		{
			// Zero test uses RoundTo, so a value that rounds to 0, such as 0.004 with 2 places,
			// also returns an empty string.
			if( zeroReturnsEmptyString && ( value.RoundTo( decimalPlaces ) == Decimal.Zero ) )
			{
				return String.Empty;
			}

			string format = "0." + new string( '0', decimalPlaces );
			return value.ToString( format, CultureInfo.InvariantCulture );
		}

		//**********************************************************************
		/// <summary>
		/// Returns an empty string if value equals zero after rounding to specified
		/// number of decimal places.Otherwise, a string representation of this
		/// decimal value with a maximum precision (decimal places) of
		/// decimalPlaces with the currency symbol prepended will be returned.
		/// </summary>
		/// <param name="value"></param>
		/// <param name="decimalPlaces"></param>
		/// <param name="currencySymbol"></param>
		/// <param name="zeroReturnsEmptyString"></param>
		//**********************************************************************
		internal static string ToString( this decimal value, int decimalPlaces, string currencySymbol, bool zeroReturnsEmptyString )
		{
			if( zeroReturnsEmptyString && ( value.RoundTo( decimalPlaces ) == Decimal.Zero ) )
			{
				return String.Empty;
			}

			string format = "0." + new string( '0', decimalPlaces );
			// The symbol is placed before the sign, so -5 gives "$-5.00" with "$".
			return currencySymbol + value.ToString( format, CultureInfo.InvariantCulture );
		}

		//**********************************************************************
		/// <summary>
		/// Returns a string representation of this decimal value with a maximum
		///		precision (decimal places) of maxDecimalPlaces.  In other words,
		///		this overload returns the decimal with the specified max decimal
		///		places, but it will only show the min number of decimal places.
		///		0.12345M with 1,2 would return 0.12
		/// </summary>
		/// <param name="value"></param>
		/// <param name="minDecimalPlaces"></param>
		/// <param name="maxDecimalPlaces"></param>
		//**********************************************************************
		internal static string ToString( this decimal value, int minDecimalPlaces, int maxDecimalPlaces )
		{
			string format = "0.";

			format += new string( '0', minDecimalPlaces );
			format += new string( '#', Math.Max( 0, maxDecimalPlaces - minDecimalPlaces ) );

			return value.ToString( format, CultureInfo.InvariantCulture );
		}

		//**********************************************************************
		/// <summary>
		/// Returns an empty string if value equals zero after rounding to specified
		/// number of decimal places.  In other words, this overload returns the
		/// decimal with the specified max decimal places, but it will only
		/// show the min number of decimal places.
		/// 0.12345M with 1,2 would return 0.12.  Otherwise, a string representation
		/// of this decimal value with a maximum precision (decimal places) of
		/// maxDecimalPlaces will be returned.
		/// </summary>
		/// <param name="value"></param>
		/// <param name="minDecimalPlaces"></param>
		/// <param name="maxDecimalPlaces"></param>
		/// <param name="zeroReturnsEmptyString"></param>
		//**********************************************************************
		internal static string ToString( this decimal value, int minDecimalPlaces, int maxDecimalPlaces, bool zeroReturnsEmptyString )
		{
			// Zero test rounds to maxDecimalPlaces: 0.004 with 1,2 is empty, but 0.005 gives
			// "0.01".
			if( zeroReturnsEmptyString && ( value.RoundTo( maxDecimalPlaces ) == Decimal.Zero ) )
			{
				return String.Empty;
			}

			string format = "0.";

			format += new string( '0', minDecimalPlaces );
			format += new string( '#', Math.Max( 0, maxDecimalPlaces - minDecimalPlaces ) );

			return value.ToString( format, CultureInfo.InvariantCulture );
		}
	}
}

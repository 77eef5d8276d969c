/*
 * String helpers for SHA-1 hex hashing, path normalization, line-ending conversion, fixed-size
 * chunking, lenient parsing, truncation and word wrapping. The parsers use TryParse and return
 * null, the caller's default or the type's default instead of throwing. WordWrap calls
 * ReplaceLineEndings to reduce every line break to a lone CR before it scans.
 * ToTransactionDescription takes the first line WordWrap returns at width 60 with
 * RemoveEmptyLines.All.
 */
namespace IxsaRen.ProjectCost.WebSuite.Shared.Extensions
{
	using System;
	using System.Collections.Generic;
	using System.Diagnostics;
	using System.IO;
	using System.Linq;
	using System.Security.Cryptography;
	using System.Text;
	using System.Text.RegularExpressions;

	[ DebuggerStepThrough ]
	internal static class StringExtensions
	{
		internal static string GetHexHashCode( this string value )
		{
			using( SHA1CryptoServiceProvider hashAlgorithm = new SHA1CryptoServiceProvider() )
			{
				byte[] hash = hashAlgorithm.ComputeHash( new UTF8Encoding().GetBytes( value ) );
				// BitConverter writes uppercase hex pairs separated by dashes; removing the dashes
				// leaves 40 characters for the 20-byte digest.
				return BitConverter.ToString( hash ).Replace( "-" , string.Empty );
			}
		}

		internal static string NormalizePath( this string path )
		{
			// Expands environment variables, and a file: URI becomes a local path. The result is
			// made absolute, its trailing separators are trimmed and it is lower-cased, so
			// C:\Temp\ and c:\temp compare equal. A relative path is rejected by the Uri
			// constructor, which needs an absolute URI.
			string result = Path.GetFullPath( new Uri( Environment.ExpandEnvironmentVariables( path ) ).LocalPath ).TrimEnd( Path.DirectorySeparatorChar , Path.AltDirectorySeparatorChar ).ToLowerInvariant();
			return result;
		}

		internal static string ReplaceLineEndings( this string value , LineEnding newLineEnding )
		{
			if( value == null )
			{
				throw new ArgumentNullException( "value" );
			}

			switch( newLineEnding )
			{
				case LineEnding.Cr:
					// CRLF collapses first so its LF does not become a second CR; a\r\nb\nc
					// becomes a\rb\rc.
					return value.Replace( "\r\n" , "\r" ).Replace( '\n' , '\r' );
				case LineEnding.CrLf:
					// Everything is reduced to a lone CR before CR expands to CRLF, so existing
					// CRLF pairs do not turn into CR CR LF.
					return value.Replace( "\r\n" , "\r" ).Replace( '\n' , '\r' ).Replace( "\r" , "\r\n" );
				case LineEnding.Lf:
					// CRLF collapses to LF before lone CRs are replaced, so a\r\nb becomes a\nb
					// rather than a\n\nb.
					return value.Replace( "\r\n" , "\n" ).Replace( '\r' , '\n' );
				default:
					// Values other than Cr, CrLf and Lf are rejected.
					throw new ArgumentException( "Invalid LineEnding" , "newLineEnding" );
			}
		}

		internal static string ReplaceLineEndings( this string value , string newLineEnding )
		{
			if( value == null )
			{
				throw new ArgumentNullException( "value" );
			}

			if( newLineEnding == null )
			{
				throw new ArgumentNullException( "newLineEnding" );
			}

			// An exact (ordinal) match of one of the three standard endings reuses the enum
			// overload.
			if( newLineEnding.Equals( "\r" ) )
			{
				return ReplaceLineEndings( value , LineEnding.Cr );
			}

			if( newLineEnding.Equals( "\r\n" ) )
			{
				return ReplaceLineEndings( value , LineEnding.CrLf );
			}

			if( newLineEnding.Equals( "\n" ) )
			{
				return ReplaceLineEndings( value , LineEnding.Lf );
			}

			// CRLF is replaced first so a pair counts as one break: a\r\nb with | gives a|b.
			return value.Replace( "\r\n" , newLineEnding ).Replace( "\r" , newLineEnding ).Replace( "\n" , newLineEnding );
		}

		internal static IEnumerable<string> Split( this string value , int length )
		{
			if( value == null )
			{
				throw new ArgumentNullException( "value" );
			}

			// Iterator code runs only on enumeration, so even the null check is deferred until
			// then. The final chunk may be shorter: abcdefg with length 3 gives abc, def, g. The
			// length must be positive for the loop to advance.
			for( int i = 0 ; i < value.Length ; i += length )
			{
				yield return value.Substring( i , Math.Min( length , value.Length - i ) );
			}
		}

		internal static IEnumerable<string> SplitFileTypeList( this string list )
		{
			// Keeps only ASCII letters, digits, commas and spaces, lower-cases the rest and splits
			// on commas and spaces. For example, *.PDF, .docx gives pdf and docx. Null gives an
			// empty sequence, and duplicates are removed on the next line.
			string[] extensions = Regex.Replace( list ?? string.Empty , @"[^a-zA-Z0-9, ]" , string.Empty ).ToLowerInvariant().Split( new[] {
				"," ,
				" "
			} , StringSplitOptions.RemoveEmptyEntries );

			return extensions.Select( s => s.Trim() ).Distinct();
		}

		internal static bool? ToBoolean( this string value )
		{
			// bool.TryParse accepts true or false in any case with surrounding whitespace. Null or
			// any other text gives null here, defaultValue below, or false in ToBooleanOrDefault.
			return bool.TryParse( value , out bool result ) ? result : (bool?)null;
		}

		internal static bool ToBoolean( this string value , bool defaultValue )
		{
			return bool.TryParse( value , out bool result ) ? result : defaultValue;
		}

		internal static bool ToBooleanOrDefault( this string value )
		{
			return bool.TryParse( value , out bool result ) && result;
		}

		internal static decimal? ToDecimal( this string value )
		{
			// decimal.TryParse uses the current culture, so the decimal separator depends on the
			// locale. Null or out-of-range text gives null.
			return decimal.TryParse( value , out decimal result ) ? result : (decimal?)null;
		}

		internal static decimal? ToDecimal( this string value , int roundTo )
		{
			// RoundTo is applied only when parsing succeeds.
			return decimal.TryParse( value , out decimal result ) ? result.RoundTo( roundTo ) : (decimal?)null;
		}

		internal static decimal ToDecimalOrDefault( this string value )
		{
			return decimal.TryParse( value , out decimal result ) ? result : 0;
		}

		internal static decimal ToDecimalOrDefault( this string value , int roundTo )
		{
			// On failure, zero is also passed through RoundTo, so both paths get the same
			// rounding.
			return decimal.TryParse( value , out decimal result ) ? result.RoundTo( roundTo ) : 0M.RoundTo( roundTo );
		}

		internal static TEnum? ToEnum<TEnum>( this string value ) where TEnum : struct
		{
			// The struct constraint also admits non-enum types such as int, so the check is made
			// at run time.
			if( !typeof( TEnum ).IsEnum )
			{
				throw new ArgumentException( "Not an enum type" , "value" );
			}

			// Enum.TryParse here is case-sensitive and also accepts numeric text, even numbers
			// that match no member.
			return Enum.TryParse( value , out TEnum result ) ? result : (TEnum?)null;
		}

		internal static TEnum ToEnum<TEnum>( this string value , TEnum defaultValue ) where TEnum : struct
		{
			if( !typeof( TEnum ).IsEnum )
			{
				throw new ArgumentException( "Not an enum type" , "value" );
			}

			return Enum.TryParse( value , out TEnum result ) ? result : defaultValue;
		}

		internal static TEnum ToEnumOrDefault<TEnum>( this string value ) where TEnum : struct
		{
			if( !typeof( TEnum ).IsEnum )
			{
				throw new ArgumentException( "Not an enum type" , "value" );
			}

			// default(TEnum) is the zero value, which may match no declared member.
			return Enum.TryParse( value , out TEnum result ) ? result : default( TEnum );
		}

		internal static int? ToInt( this string value )
		{
			// Uses the current culture; values outside the int range count as failures.
			return int.TryParse( value , out int result ) ? result : (int?)null;
		}

		internal static int ToInt( this string value , int defaultValue )
		{
			return int.TryParse( value , out int result ) ? result : defaultValue;
		}

		internal static int ToIntOrDefault( this string value )
		{
			return int.TryParse( value , out int result ) ? result : 0;
		}

		internal static string ToTransactionDescription( this string value )
		{
			if( value != null )
			{
				// Only the first non-empty wrapped line of at most 60 characters is kept, so text
				// after it is dropped. Null or whitespace-only input gives an empty string.
				string[] lines = value.Trim().WordWrap( 60 , RemoveEmptyLines.All ).ToArray();

				if( lines.Length > 0 )
				{
					return lines[ 0 ];
				}
			}

			return string.Empty;
		}

		internal static Version ToVersion( this string value )
		{
			// Version.TryParse needs two to four numeric parts, so 7, null and text all give 0.0.
			return Version.TryParse( value , out Version result ) ? result : new Version( 0 , 0 );
		}

		internal static Version ToVersion( this string value , int fieldCount )
		{
			if( fieldCount < 2 || fieldCount > 4 )
			{
				throw new ArgumentOutOfRangeException( "fieldCount" , "fieldCount is less than 2 or greater than 4." );
			}

			// Parsed versions report -1 for a Build or Revision that was not given.
			Version version = value.ToVersion();

			switch( fieldCount )
			{
				case 2:
					return new Version( version.Major , version.Minor );
				case 3:
					return new Version( version.Major , version.Minor , Math.Max( version.Build , 0 ) );
				default:
					return new Version( version.Major , version.Minor , Math.Max( version.Build , 0 ) , Math.Max( version.Revision , 0 ) );
			}
		}

		internal static string Truncate( this string value , int maxLength )
		{
			if( value == null )
			{
				return null;
			}

			if( maxLength < 0 )
			{
				// A negative maxLength keeps the last -maxLength characters: abcdef with -2 gives
				// ef, and with 2 gives ab.
				return value.Length <= -maxLength ? value : value.Substring( value.Length + maxLength , -maxLength );
			}

			return value.Length <= maxLength ? value : value.Substring( 0 , maxLength );
		}

		internal static IEnumerable<string> WordWrap( this string value , int width )
		{
			// Keeps every empty line.
			return value.WordWrap( width , RemoveEmptyLines.None );
		}

		/// <summary>
		/// Splits on line breaks, then breaks each line at the last whitespace at or before column
		/// width. Words longer than width are cut. Every output line is trimmed.
		/// </summary>
		internal static IEnumerable<string> WordWrap( this string value , int width , RemoveEmptyLines removeEmptyLines )
		{
			// The result is built eagerly in a list rather than yielded, so the null check below
			// fails at the call itself.
			List<string> lines = new List<string>();

			if( value == null )
			{
				throw new ArgumentNullException( "value" );
			}

			// After this only CR needs to be searched for. A tab becomes a single space, so it
			// counts as one column.
			value = value.ReplaceLineEndings( LineEnding.Cr ).Replace( '\t' , ' ' );

			for( int substringStart = 0 , substringEnd = 0 ; substringStart < value.Length ; substringStart = substringEnd )
			{
				int startOfLineEnding = value.IndexOf( "\r" , substringStart );

				if( startOfLineEnding == -1 )
				{
					// With no further CR, the rest of the string is the last line. A CR at the
					// very end therefore adds no empty line after it.
					substringEnd = startOfLineEnding = value.Length;
				}
				else
				{
					// The next pass starts just after the CR.
					substringEnd = startOfLineEnding + "\r".Length;
				}

				// Two breaks in a row, or a leading break, produce an empty entry.
				if( startOfLineEnding > substringStart )
				{
					do
					{
						int substringLength = startOfLineEnding - substringStart;

						if( substringLength > width )
						{
							int wordEnd;

							// Scans back from index width, the first character past a full line,
							// looking for whitespace. With width 5 and hello world, index 5 is the
							// space.
							for( wordEnd = width ; wordEnd >= 0 && !char.IsWhiteSpace( value[ substringStart + wordEnd ] ) ; wordEnd-- )
							{
							}

							// No whitespace within the first width+1 characters, so the word is
							// cut at width.
							if( wordEnd < 0 )
							{
								substringLength = width;
							}
							else
							{
								// Steps back over the run of whitespace so the break excludes it.
								// In the example, wordEnd goes from 5 to 4, so the line is hello.
								for( ; wordEnd >= 0 && char.IsWhiteSpace( value[ substringStart + wordEnd ] ) ; wordEnd-- )
								{
								}

								substringLength = wordEnd + 1;
							}
						}

						// Trim also removes a source line's leading indentation, which the first
						// chunk still includes.
						lines.Add( value.Substring( substringStart , substringLength ).Trim() );
						substringStart += substringLength;

						// Skips the spaces at the break so the next chunk starts on a word; in the
						// example it moves from 5 to 6, giving world.
						while( substringStart < startOfLineEnding && char.IsWhiteSpace( value[ substringStart ] ) )
						{
							substringStart++;
						}
					} while( startOfLineEnding > substringStart );
				}
				else
				{
					lines.Add( string.Empty );
				}
			}

			// Any mode other than None walks backwards and removes whitespace-only lines. Trailing
			// stops at the last non-empty line, so only blanks at the end go; other modes remove
			// blanks everywhere.
			if( removeEmptyLines != RemoveEmptyLines.None )
			{
				for( int i = lines.Count - 1 ; i >= 0 ; i-- )
				{
					if( string.IsNullOrWhiteSpace( lines[ i ] ) )
					{
						lines.RemoveAt( i );
					}
					else if( removeEmptyLines == RemoveEmptyLines.Trailing )
					{
						break;
					}
				}
			}

			return lines;
		}
	}
}

/*
 * Builds a composite key string from a list of values by joining them with tabs. Strings are
 * trimmed and lowercased invariantly, so keys ignore case and outer spaces. DateTime values use
 * the round-trip "o" format, other non-null values use ToString, and a null item adds nothing but
 * keeps its tab.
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
		internal static string GetKey<T>( this IEquatable<T> thisValue, params object[] values )
		{
			// A null or empty value list yields an empty key rather than an exception.
			if( ( values == null ) || ( values.Length == 0 ) )
			{
				return String.Empty;
			}

			StringBuilder stringBuilder = new StringBuilder();
			bool first = true;

			foreach( object item in values )
			{
				// The tab goes before every item except the first, so positions survive nulls: ("
				// Ab ", 5, null) gives "ab", a tab, "5" and a trailing tab.
				if( !first )
				{
					stringBuilder.Append( '\t' );
				}
				else
				{
					first = false;
				}

			    var itemString = item as String;

			    if( itemString != null )
                {
                    stringBuilder.Append( itemString.Trim().ToLowerInvariant() );
                }
                else
			    {
			        var dateTime = item as DateTime?;

			        if( dateTime.HasValue )
			        {
			            // The "o" format keeps the full ticks and the Kind marker, so two dates
			            // that differ only in sub-second time or in Kind produce different keys.
			            stringBuilder.Append( dateTime.Value.ToString( "o", CultureInfo.InvariantCulture ) );
			        }
			        else if( item != null )
			        {
			            stringBuilder.Append( item.ToString() );
			        }
			    }
			}

			return stringBuilder.ToString();
		}
	}
}

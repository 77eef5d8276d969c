/*
 * Two sequence helpers. ForEach runs an action on each item; it treats a null source as empty but
 * rejects a null action. Traverse flattens a tree lazily in depth-first pre-order, yielding each
 * item before its descendants.
 */
namespace IxsaRen.ProjectCost.WebSuite.Shared.Extensions
{
	using System;
	using System.Collections.Generic;
	using System.Diagnostics;

	[ DebuggerStepThrough ]
	internal static class LinqExtensions
	{
		internal static void ForEach<T>( this IEnumerable<T> source , Action<T> action )
		{
			if( action == null )
			{
				throw new ArgumentNullException( "action" );
			}

			if( source == null )
			{
				return;
			}

			foreach( T item in source )
			{
				action( item );
			}
		}

		internal static IEnumerable<T> Traverse<T>( this IEnumerable<T> source , Func<T , IEnumerable<T>> funcRecurse )
		{
			foreach( T item in source )
			{
				yield return item;

				// Children are requested only when enumeration passes the parent. A null child
				// sequence is treated as a leaf.
				IEnumerable<T> recurseChildren = funcRecurse( item );

				if( recurseChildren == null )
				{
					continue;
				}

				foreach( T childItem in Traverse( recurseChildren , funcRecurse ) )
				{
					yield return childItem;
				}
			}
		}
	}
}

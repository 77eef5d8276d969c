/*
 * Appends a sequence to a Collection<T> in enumeration order, optionally clearing it first. The
 * two-argument overload checks its arguments and forwards with clear set to false.
 */
namespace IxsaRen.ProjectCost.WebSuite.Shared.Extensions
{
	using System;
	using System.Collections.Generic;
	using System.Collections.ObjectModel;
	using System.Diagnostics;

	[ DebuggerStepThrough ]
	internal static class CollectionExtensions
	{
		internal static void AddRange<T>( this Collection<T> collection , IEnumerable<T> items )
		{
			if( collection == null )
			{
				throw new ArgumentNullException( "collection" );
			}

			if( items == null )
			{
				throw new ArgumentNullException( "items" );
			}

			AddRange( collection , items , false );
		}

		internal static void AddRange<T>( this Collection<T> collection , IEnumerable<T> items , bool clear )
		{
			if( collection == null )
			{
				throw new ArgumentNullException( "collection" );
			}

			if( items == null )
			{
				throw new ArgumentNullException( "items" );
			}

			if( clear )
			{
				collection.Clear();
			}

			// Each item goes through Collection<T>.Add, so a derived collection's InsertItem sees
			// every element. An exception midway leaves the earlier items added.
			foreach( T item in items )
			{
				collection.Add( item );
			}
		}
	}
}

/*
 * Adds items to a Collection<T> one at a time through Add, optionally clearing it first; the
 * two-argument overload forwards with clear set to false. Both overloads check for null before
 * touching the collection, so a null items argument never leaves the collection cleared.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;

namespace IxsaRen.ProjectCost.WebSuite.Shared.Extensions
{
    [DebuggerStepThrough]
    internal static class CollectionExtensions
    {
        internal static void AddRange<T>(this Collection<T> collection, IEnumerable<T> items)
        {
            if (collection == null)
            {
                throw new ArgumentNullException("collection");
            }

            if (items == null)
            {
                throw new ArgumentNullException("items");
            }

            AddRange(collection, items, false);
        }

        internal static void AddRange<T>(this Collection<T> collection, IEnumerable<T> items, bool clear)
        {
            if (collection == null)
            {
                throw new ArgumentNullException("collection");
            }

            if (items == null)
            {
                throw new ArgumentNullException("items");
            }

            if (clear)
            {
                collection.Clear();
            }

            // Add goes through Collection<T>'s virtual InsertItem, so derived collections such as
            // ObservableCollection raise one notification per item.
            foreach (T item in items)
            {
                collection.Add(item);
            }
        }
    }
}

/*
 * Adds every item of a sequence to a Collection<T>, one Add call at a time, optionally clearing it
 * first. Both arguments must be non-null.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;

namespace IxsaRen.ProjectCost.WebSuite.Shared.Extensions {
  [DebuggerStepThrough]
  internal static class CollectionExtensions {
    internal static void AddRange<T>(this Collection<T> collection, IEnumerable<T> items) {
      if (collection == null)
        throw new ArgumentNullException("collection");
      if (items == null)
        throw new ArgumentNullException("items");
      // Calls the three-argument overload without clearing, so existing items are kept and the new
      // ones follow them.
      collection.AddRange(items, false);
    }

    internal static void AddRange<T>(this Collection<T> collection, IEnumerable<T> items, bool clear) {
      if (collection == null)
        throw new ArgumentNullException("collection");
      if (items == null)
        throw new ArgumentNullException("items");

      if (clear)
        collection.Clear();

      // Items are added one by one, so an exception partway through the sequence leaves the
      // collection partly filled.
      foreach (var item in items)
        collection.Add(item);
    }
  }
}

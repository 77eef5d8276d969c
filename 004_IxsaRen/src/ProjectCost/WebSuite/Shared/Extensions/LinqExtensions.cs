/*
 * Sequence helpers. ForEach runs an action on each item eagerly. Traverse lazily yields a tree in
 * depth-first pre-order, each item followed by all of its descendants.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;

namespace IxsaRen.ProjectCost.WebSuite.Shared.Extensions {
  [DebuggerStepThrough]
  internal static class LinqExtensions {
    internal static void ForEach<T>(this IEnumerable<T> source, Action<T> action) {
      if (action == null)
        throw new ArgumentNullException("action");

      // A null source is treated as empty, but a null action throws even then.
      if (source != null) {
        foreach (var item in source)
          action.Invoke(item);
      }
    }

    internal static IEnumerable<T> Traverse<T>(this IEnumerable<T> source, Func<T, IEnumerable<T>> funcRecurse) {
      foreach (var item in source) {
        yield return item;

        // Children are requested from funcRecurse only after the parent has been yielded, and a
        // null result marks a leaf.
        var items = funcRecurse.Invoke(item);

        if (items != null) {
          foreach (var itemRecurse in items.Traverse(funcRecurse))
            yield return itemRecurse;
        }
      }
    }
  }
}

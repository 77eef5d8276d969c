/*
 * Adds an eager ForEach over any sequence and a lazy depth-first flattening of tree-shaped
 * sequences.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;

namespace IxsaRen.ProjectCost.WebSuite.Shared.Extensions
{
    #region Classes

    [DebuggerStepThrough]
    internal static class LinqExtensions
    {
        #region Methods

        internal static void ForEach<T>(this IEnumerable<T> source, Action<T> action)
        {
            // A null action throws at once, while a null source does nothing.
            if (action == null)
            {
                throw new ArgumentNullException(nameof(action));
            }
            if (source != null)
            {
                foreach (var item in source)
                {
                    action(item);
                }
            }
        }

        /// <summary>
        /// Yields each item before its descendants: roots A and B, where A has child C, give A, C,
        /// B. A null child list ends that branch, but a null top-level source throws when
        /// enumerated.
        /// </summary>
        internal static IEnumerable<T> Traverse<T>(this IEnumerable<T> source, Func<T, IEnumerable<T>> funcRecurse)
        {
            foreach (var item in source)
            {
                yield return item;

                var childNodes = funcRecurse(item);
                if (childNodes != null)
                {
                    foreach (var child in Traverse(childNodes, funcRecurse))
                    {
                        yield return child;
                    }
                }
            }
        }

        #endregion
    }
    #endregion
}

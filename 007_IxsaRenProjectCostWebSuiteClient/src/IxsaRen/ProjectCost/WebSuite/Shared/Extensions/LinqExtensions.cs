using System;
using System.Collections.Generic;
using System.Diagnostics;

namespace IxsaRen.ProjectCost.WebSuite.Shared.Extensions
{
    [DebuggerStepThrough]
    internal static class LinqExtensions
    {

        #region Internal Methods

        /// <summary>
        /// A null source is treated as empty and runs the action zero times. A null action throws
        /// even when the source is null or empty.
        /// </summary>
        internal static void ForEach<T>(this IEnumerable<T> source, Action<T> action)
        {
            if (action == null)
            {
                throw new ArgumentNullException("action");
            }
            if (source != null)
            {
                foreach (T obj in source)
                {
                    action(obj);
                }
            }
        }

        // Recursively iterate and return each node in a tree-like structure
        // http://stackoverflow.com/a/10453200

        /// <summary>
        /// Projects each descendant element of a sequence to an System.Collections.Generic.IEnumerable.
        /// </summary>
        /// <typeparam name="T">The type of the elements of the source sequence.</typeparam>
        /// <param name="source">A sequence of values to project.</param>
        /// <param name="funcRecurse">A recursive function to apply to the source sequence to get the descendant sequence elements.</param>
        /// <returns>A collection whose elements are the result of invoking the recursive function on each element of the source sequence.</returns>
        internal static IEnumerable<T> Traverse<T>(this IEnumerable<T> source, Func<T, IEnumerable<T>> funcRecurse)
        {
            // Pre-order, depth-first walk: each element is yielded before its descendants. The
            // recursion is lazy and nests one iterator per tree level. A cycle in the graph
            // produced by funcRecurse never terminates.
            foreach (T element in source)
            {
                yield return element;

                // A null child sequence means a leaf node. An empty sequence works the same way.
                var children = funcRecurse(element);
                if (children == null)
                {
                    continue;
                }

                foreach (var child in Traverse(children, funcRecurse))
                {
                    yield return child;
                }
            }
        }

        #endregion Internal Methods

    }
}

/*
 * Adds a ForEach that runs an action on each item, and a lazy depth-first Traverse that yields
 * each item before its descendants.
 */
using System.Collections.Generic;

namespace IxsaRen.Reporting.WebSuite.Setup.Extensions
{
    [System.Diagnostics.DebuggerStepThrough]
    internal static class LinqExtensions
    {
        internal static void ForEach<T>(this IEnumerable<T> source, System.Action<T> action)
        {
            // A null action throws at once, while a null source simply does nothing.
            if (action == null)
            {
                throw new System.ArgumentNullException("action");
            }

            if (source != null)
            {
                foreach (T item in source)
                {
                    action(item);
                }
            }
        }

        internal static IEnumerable<T> Traverse<T>(this IEnumerable<T> source, System.Func<T, IEnumerable<T>> funcRecurse)
        {
            foreach (T item in source)
            {
                yield return item;

                // Children are fetched only after the parent has been yielded. A null result means
                // no children, and a cyclic link would make enumeration never end.
                IEnumerable<T> children = funcRecurse(item);

                if (children != null)
                {
                    foreach (T child in Traverse<T>(children, funcRecurse))
                    {
                        yield return child;
                    }
                }
            }
        }
    }
}

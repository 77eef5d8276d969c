using System;

namespace IxsaRen.ProjectCost.WebSuite.Setup
{
    /// <summary>
    /// Null propagation for the configuration reads of WebConfigFile: the selector runs only on a value that is
    /// there; otherwise the result is the default (null for references and nullable values).
    /// </summary>
    internal static class MaybeExtensions
    {
        public static TOut Maybe<TIn, TOut>(this TIn value, Func<TIn, TOut> selector)
            where TIn : class
        {
            return value == null ? default(TOut) : selector(value);
        }
    }
}

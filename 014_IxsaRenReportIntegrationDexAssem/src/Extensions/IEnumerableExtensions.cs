/*
 * Treats source as an expected prefix of other and returns the part of other that follows it.
 * Longer or differing input gives null, or an exception when throwOnError is set.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;

namespace IxsaRen.ReportIntegration.DexAssembly.Extensions
{
   [DebuggerStepThrough]
   public static class IEnumerableExtensions
   {
      /// <summary>
      /// Both inputs are read into arrays once, and elements are matched by CompareTo returning 0.
      /// Example: source [1, 2] with other [1, 2, 3, 4] gives [3, 4]. Equal sequences give an empty
      /// result, and [1, 3] gives null. Null arguments throw whatever throwOnError says.
      /// </summary>
      public static IEnumerable<T> SequenceEndDiff<T>(this IEnumerable<T> source, IEnumerable<T> other, bool throwOnError = false) where T : IComparable<T>
      {
         if (source == null)
         {
            throw new ArgumentNullException(nameof(source));
         }

         if (other == null)
         {
            throw new ArgumentNullException(nameof(other));
         }

         T[] sourceArray = source.ToArray();
         T[] otherArray = other.ToArray();

         if (sourceArray.Length > otherArray.Length)
         {
            if (throwOnError)
            {
               throw new ArgumentException($"{nameof(source)}.Length is greater than {nameof(other)}.Length");
            }

            return null;
         }

         for (int i = 0; i < sourceArray.Length; i++)
         {
            if (sourceArray[i].CompareTo(otherArray[i]) != 0)
            {
               if (throwOnError)
               {
                  throw new ArgumentException($"Beginning of {nameof(other)} does not match {nameof(source)}");
               }

               return null;
            }
         }

         return otherArray.Skip(sourceArray.Length);
      }
   }
}

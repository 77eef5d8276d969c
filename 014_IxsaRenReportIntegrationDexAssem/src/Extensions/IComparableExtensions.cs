/*
 * Tests inclusive range membership: 1.Between(1, 75) and 75.Between(1, 75) are true, and
 * 0.Between(1, 75) is false.
 */
using System;
using System.Diagnostics;

namespace IxsaRen.ReportIntegration.DexAssembly.Extensions
{
   [DebuggerStepThrough]
   public static class IComparableExtensions
   {
      public static bool Between<T>(this T value, T lowerBound, T upperBound) where T : IComparable<T>
      {
         return (value.CompareTo(lowerBound) >= 0 && value.CompareTo(upperBound) <= 0);
      }
   }
}

/*
 * Formats a bool for display as the text Yes for true and No for false.
 */
using System.Diagnostics;

namespace IxsaRen.ReportIntegration.DexAssembly.Extensions
{
   [DebuggerStepThrough]
   public static class BooleanExtensions
   {
      public static string ToYesNoString(this bool value)
      {
         return value ? "Yes" : "No";
      }
   }
}

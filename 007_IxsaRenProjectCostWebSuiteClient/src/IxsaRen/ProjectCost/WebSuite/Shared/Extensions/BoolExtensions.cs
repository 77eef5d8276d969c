/*
 * Turns a bool into the literal text "true"/"false" or "Yes"/"No" for output.
 */
using System.Diagnostics;

namespace IxsaRen.ProjectCost.WebSuite.Shared.Extensions
{
    [DebuggerStepThrough]
    internal static class BoolExtensions
    {
        internal static string ToTrueFalseString(this bool value)
        {
            return value ? "true" : "false";
        }
        
        internal static string ToYesNoString(this bool value)
        {
            return value ? "Yes" : "No";
        }
    }
}

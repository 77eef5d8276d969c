/*
 * Extension methods that turn a bool into fixed text, either lowercase "true"/"false" or
 * capitalised "Yes"/"No", with no culture lookup.
 */
using System.Diagnostics;

namespace IxsaRen.ProjectCost.WebSuite.Shared.Extensions {
  [DebuggerStepThrough]
  internal static class BoolExtensions {
    internal static string ToTrueFalseString(this bool value) {
      return value ? "true" : "false";
    }

    internal static string ToYesNoString(this bool value) {
      return value ? "Yes" : "No";
    }
  }
}

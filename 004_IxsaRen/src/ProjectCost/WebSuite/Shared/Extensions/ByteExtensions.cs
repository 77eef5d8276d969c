/*
 * Compares two byte arrays by content, returning false when either is null (even when both are),
 * when the lengths differ, or at the first mismatching byte.
 */
using System.Diagnostics;

namespace IxsaRen.ProjectCost.WebSuite.Shared.Extensions {
  [DebuggerStepThrough]
  internal static class ByteExtensions {
    internal static bool ArrayEquals(this byte[] thisValue, byte[] compareToValue) {
      if (thisValue == null || compareToValue == null)
        return false;
      if (thisValue.Length != compareToValue.Length)
        return false;
      for (var i = 0; i < thisValue.Length; i++) {
        if (!thisValue[i].Equals(compareToValue[i]))
          return false;
      }
      return true;
    }
  }
}

/*
 * Compares two byte arrays element by element. A length mismatch gives false.
 */
using System.Diagnostics;

namespace IxsaRen.ProjectCost.WebSuite.Shared.Extensions
{
    [DebuggerStepThrough]
    internal static class ByteExtensions
    {
        internal static bool ArrayEquals(this byte[] thisValue, byte[] compareToValue)
        {
            // A null on either side gives false, even when both are null.
            if (thisValue == null || compareToValue == null)
            {
                return false;
            }

            if (thisValue.Length != compareToValue.Length)
            {
                return false;
            }
            
            for (int i = 0; i < thisValue.Length; i++)
            {
                if (!thisValue[i].Equals(compareToValue[i]))
                {
                    return false;
                }
            }

            return true;
        }
    }
}

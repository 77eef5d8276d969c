/*
 * Compares two byte arrays element by element for equal length and content.
 */
namespace IxsaRen.ProjectCost.WebSuite.Shared.Extensions
{
    using System;
    using System.Diagnostics;

    #region Classes

    [DebuggerStepThrough]
    internal static class ByteExtensions
    {
        #region Methods

        internal static bool ArrayEquals(this byte[] thisValue, byte[] compareToValue)
        {
            // A null on either side counts as unequal, so two null arrays give false. Otherwise
            // the first differing byte ends the loop early.
            if (thisValue == null || compareToValue == null)
            {
                return false;
            }
            if (thisValue.Length != compareToValue.Length)
            {
                return false;
            }
            for (var i = 0; i < thisValue.Length; i++)
            {
                if (!thisValue[i].Equals(compareToValue[i]))
                {
                    return false;
                }
            }
            return true;
        }

        #endregion
    }

    #endregion
}

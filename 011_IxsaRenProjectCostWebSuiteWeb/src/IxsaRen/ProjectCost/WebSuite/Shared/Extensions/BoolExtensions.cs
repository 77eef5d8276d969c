/*
 * Formats a bool as lowercase "true"/"false" or as capitalized "Yes"/"No".
 */
namespace IxsaRen.ProjectCost.WebSuite.Shared.Extensions
{
    #region Classes

    [System.Diagnostics.DebuggerStepThrough]
    internal static class BoolExtensions
    {
        #region Methods

        /// <summary>
        /// Returns lowercase text, unlike bool.ToString(), which gives "True" or "False".
        /// </summary>
        internal static string ToTrueFalseString(this bool value)
        {
            return value ? "true" : "false";
        }

        internal static string ToYesNoString(this bool value)
        {
            return value ? "Yes" : "No";
        }

        #endregion
    }

    #endregion
}

/*
 * Internal option enums numbered from zero, so LineEnding.Cr is 0 and RoundingMode.Down is 2.
 */
namespace IxsaRen.ProjectCost.WebSuite.Shared.Extensions
{
    internal enum LineEnding
    {
        Cr,
        Lf,
        CrLf
    }

    internal enum RemoveEmptyLines
    {
        None,
        Trailing,
        All
    }

    internal enum RoundingMode
    {
        Nearest,
        Up,
        Down
    }
}

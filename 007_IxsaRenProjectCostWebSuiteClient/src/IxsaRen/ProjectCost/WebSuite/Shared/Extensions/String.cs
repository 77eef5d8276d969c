/*
 * Lists line-ending kinds, fixed at 0 to 2, and modes for removing no, trailing or all empty
 * lines.
 */
namespace IxsaRen.ProjectCost.WebSuite.Shared.Extensions
{
    internal enum LineEnding
    {
        Cr = 0,
        Lf = 1,
        CrLf = 2,
    }

    internal enum RemoveEmptyLines
    {
        None,
        Trailing,
        All,
    }
}

/*
 * Options for line-ending style and for dropping empty lines.
 */
namespace IxsaRen.Reporting.WebSuite.Extensions
{
    internal enum LineEnding
    {
        Cr,
        Lf,
        CrLf,
    }

    internal enum RemoveEmptyLines
    {
        None,
        Trailing,
        All
    }
}

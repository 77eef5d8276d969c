/*
 * Internal three-value option: None, Trailing or All empty lines.
 */
namespace IxsaRen.ProjectCost.WebSuite.Shared.Extensions
{
    internal enum RemoveEmptyLines
    {
        None,
        Trailing,
        All
    }
}

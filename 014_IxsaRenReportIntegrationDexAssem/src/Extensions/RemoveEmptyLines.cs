/*
 * Selects whether no empty lines, only trailing ones, or all are removed.
 */
namespace IxsaRen.ReportIntegration.DexAssembly.Extensions
{
    public enum RemoveEmptyLines { None, Trailing, All }
}

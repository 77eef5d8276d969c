/*
 * Names a line-ending style: carriage return, line feed, or both.
 */
namespace IxsaRen.ReportIntegration.DexAssembly
{
    public enum LineEnding
    {
        Cr = 0,
        Lf = 1,
        CrLf = 2,
    }
}

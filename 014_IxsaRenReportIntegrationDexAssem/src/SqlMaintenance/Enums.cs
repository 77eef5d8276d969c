/*
 * Kinds of maintenance work, and outcome status from OK to Failed.
 */
namespace IxsaRen.ReportIntegration.DexAssembly.SqlMaintenance
{
    public enum ProcessType
    {
        Tables = 0,
        Objects = 1
    }

    public enum Status
    {
        OK = 0,
        Warning = 1,
        Failed = 2
    };
}

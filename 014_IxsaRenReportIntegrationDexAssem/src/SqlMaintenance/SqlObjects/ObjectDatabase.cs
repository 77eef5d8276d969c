/*
 * The database an object belongs to, stored as a short: system or company.
 */
namespace IxsaRen.ReportIntegration.DexAssembly.SqlMaintenance.SqlObjects
{
    public enum ObjectDatabase : short
    {
        System = 0,
        Company = 1
    }
}

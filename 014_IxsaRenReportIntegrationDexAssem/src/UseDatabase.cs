/*
 * Selects the company or system database; ObjectDatabase numbers them the other way round.
 */
namespace IxsaRen.ReportIntegration.DexAssembly
{
    public enum UseDatabase
    {
        Company = 0,
        System = 1,
    }
}

/*
 * Flags for how data access runs; UseAsync and UseTransaction combine.
 */
using System;

namespace IxsaRen.ReportIntegration.DexAssembly
{
    [Flags]
    public enum DataAccessOptions
    {
        None = 0,
        UseAsync = 1,
        UseTransaction = 2
    }
}

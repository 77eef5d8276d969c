/*
 * Compile-time constants describing the assembly: company, product, versions, title, description
 * and identifier. Because they are const, their values are copied into any assembly that reads
 * them, so a changed value only appears there after that code is rebuilt.
 */
#pragma warning disable T4000 // Type or member is obsolete

namespace IxsaRen.ReportIntegration.DxReporting
{
    public static class AssemblyVersionInfo
    {
        public const string Company = "Northwind Labs, Inc.";
        public const string Copyright = "Copyright © Northwind Labs, Inc. 1992-2019";
        public const string FileVersion = "16.1.1";
        public const string Product = "Norritro Report Integration";
        public const int ProductId = 387;
        public const string ProductVersion = "16.1.1";
        public const string ReleaseDate = "2019-04-09";
        public const string ServicePack = "R2";
        public const string Title = "NorritroReporting";
        public const string Description = "DevExpress Reporting for Microsoft Dynamics GP";
        public const string Version = "16.0.0.0";
        /// <summary>
        /// Guid is held as a string, so code needing a System.Guid must parse it.
        /// </summary>
        public const string Guid = "0562efdb-a21b-4d87-9d62-14ce25953e96";
    }
}

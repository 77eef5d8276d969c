/*
 * Compile-time constants that describe the assembly and product, kept in one place so any code can
 * read the same literal values. Because they are const, each value is copied into every
 * referencing assembly when that assembly is compiled.
 */
namespace IxsaRen.ReportIntegration.DexAssembly
{
    public static class AssemblyVersionInfo
    {
        #region Public Fields

        public const string Company = "IxsaRen, Inc.";
        public const string Copyright = "Copyright © IxsaRen, Inc. 1992-2019";
        public const string FileVersion = "16.1.1";
        public const string Product = "Report Integration";
        public const int ProductId = 387;
        public const string ProductVersion = "16.1.1";
        public const string ReleaseDate = "2019-04-03";
        public const string ServicePack = "R2";
        public const string Title = "DexAssembly";
        /// <summary>
        /// Version is a separate constant from FileVersion and ProductVersion, so changing one
        /// leaves the others as they are.
        /// </summary>
        public const string Version = "16.0.0.0";

        #endregion Public Fields
    }
}

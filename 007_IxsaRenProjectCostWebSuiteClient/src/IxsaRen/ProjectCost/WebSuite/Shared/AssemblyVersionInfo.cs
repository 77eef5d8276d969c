/*
 * Holds assembly and product metadata as compile-time constants, which the compiler copies into
 * each place in this assembly that uses them.
 */
namespace IxsaRen.ProjectCost.WebSuite.Shared
{
    internal static class AssemblyVersionInfo
    {
        internal const string Company = "Example Software Co.";
        internal const string Copyright = "Copyright © Example Software Co. 1992-2018";
        /// <summary>
        /// File, product and assembly versions are three separate values that differ here, so
        /// changing one leaves the others as they are.
        /// </summary>
        internal const string FileVersion = "18.1.2";
        internal const string Product = "Project Cost";
        internal const int ProductId = 232;
        internal const string ProductVersion = "18.1.1";
        internal const string ReleaseDate = "2018-04-11";
        internal const string ServicePack = "RTM";
        internal const string Title = "Web Suite";
        internal const string Version = "18.0.0.0";
    }
}

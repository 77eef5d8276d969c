using System;

namespace IxsaRen.ProjectCost.WebSuite.Reporting.Shared
{
    /// <summary>
    /// Const fields are copied into calling assemblies at build time, so a changed value only
    /// reaches callers after they are rebuilt.
    /// </summary>
    public static class AssemblyVersionInfoBase
    {
        public const string Company = "Fabrikam Ltd.";
        public const string Copyright = "Copyright © Fabrikam Ltd. 1992-2019";
        public const string Description = "Fabrikam Reporting Web Suite";
        public const string FileVersion = "18.2.1.0";
        public const string Product = "Fabrikam Reporting";
        public const int ProductId = 232;
        public const string ProductVersion = "18.2.1";
        public const string ReleaseDate = "2019-04-11";
        public const string ServicePack = "RTM";
        public const string Version = "18.2.1.0";
    }
}

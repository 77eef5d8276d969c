namespace IxsaRen.ProjectCost.WebSuite.Web
{
    /// <summary>
    /// Represents a user default type
    /// </summary>
    public enum UserDefaultType
    {
        /// <summary>
        /// The default company
        /// </summary>
        DefaultCompany,

        /// <summary>
        /// The default display by
        /// </summary>
        DefaultDisplayBy,

        /// <summary>
        /// The default web suite module
        /// </summary>
        DefaultWebSuiteModule,

        /// <summary>
        /// The last company used
        /// </summary>
        LastCompanyUsed
    }
}

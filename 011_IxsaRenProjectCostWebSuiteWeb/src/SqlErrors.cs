namespace IxsaRen.ProjectCost.WebSuite.Web
{
    using System.Diagnostics;

    /// <summary>
    /// Class is used to Parse SQL errors so we can see what is going on on the NET side of things
    /// </summary>
    [DebuggerStepThrough]
    public static class SqlErrors
    {
        /// <summary>
        /// SQL Server error numbers. Unlisted numbers fall through to a generic message.
        /// </summary>
        internal const int DatabaseInRestrictedUserMode = 923;
        internal const int DatabaseInSingleUserMode = 924;
        private const int CouldNotFindStoredProcedure = 2812;

        public static string GetMessage(int errorNumber)
        {
            switch (errorNumber)
            {
                case DatabaseInRestrictedUserMode:
                case DatabaseInSingleUserMode:
                    return "A database upgrade is in process. Please try again later.";
                case CouldNotFindStoredProcedure:
                    return "Stored Procedure not found, please run SQL Maintenance.";
                default:
                    return "Unexpected SQL Exception.";
            }
        }
    }
}

namespace IxsaRen.ProjectCost.WebSuite.Web
{
    /// <summary>
    /// Class UserDefaultTypePrefix
    /// </summary>
    public static class UserDefaultTypePrefix
    {
        /// <summary>
        /// The web suite
        /// </summary>
        public const string WebSuite = "WebSuite.";

        /// <summary>
        /// The web suite approval
        /// </summary>
        public const string WebSuiteApproval = WebSuite + "Approval.";

        /// <summary>
        /// The web suite time expense
        /// </summary>
        public const string WebSuiteTimeExpense = WebSuite + "TimeExpense.";
    }
}

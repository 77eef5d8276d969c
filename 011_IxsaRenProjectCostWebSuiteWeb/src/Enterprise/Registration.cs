namespace IxsaRen.ProjectCost.WebSuite.Web.Enterprise
{
    /// <summary>
    /// The registration under the name the time and expense operations use for the Enterprise
    /// Suite module check; the rules are Web.Registration's.
    /// </summary>
    internal class Registration : Web.Registration
    {
        public Registration(DataAccessContext context)
            : base(context)
        {
        }

        public Registration(DataAccessContext context, string database)
            : base(context, database)
        {
        }
    }
}

namespace IxsaRen.ProjectCost.WebSuite.Reporting.Shared
{
    /// <summary>
    /// Each alias shares its value with System or Company, so ToString may return either name.
    /// </summary>
    public enum DatabaseType
    {
        System, 
        Company,
        // The names the ProjectCost reporting API (009) uses for the same two databases.
        ProjectCost = System,
        Reporting = System,
        ProjectCostUser = Company
    }
}

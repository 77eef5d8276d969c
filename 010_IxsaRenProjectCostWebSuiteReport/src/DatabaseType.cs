namespace IxsaRen.ProjectCost.WebSuite.Reporting.Shared
{
    public enum DatabaseType
    {
        System, 
        Company
    }
}

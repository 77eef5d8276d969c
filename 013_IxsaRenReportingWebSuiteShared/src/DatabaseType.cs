namespace IxsaRen.Reporting.WebSuite.Shared {
    /// <summary>
    /// Aliases share values, so Main == System, and ToString may return either name.
    /// </summary>
    public enum DatabaseType {
        System = 0,
        Company = 1,
        // The names the Reporting Web Suite (012) uses for the same two databases.
        Main = System,
        ProjectCost = Company
    }
}

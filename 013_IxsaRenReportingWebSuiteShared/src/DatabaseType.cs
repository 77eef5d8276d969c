namespace IxsaRen.Reporting.WebSuite.Shared {
    public enum DatabaseType {
        System = 0,
        Company = 1
    }
}

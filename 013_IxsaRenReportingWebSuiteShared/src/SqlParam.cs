namespace IxsaRen.Reporting.WebSuite.Shared {
    /// <summary>
    /// Values run 0 to 9 implicitly. Inserting a member shifts later values, and the aliases follow
    /// their targets.
    /// </summary>
    public enum SqlParam {
        UserId,
        WindowsId,
        UserDefaultValue,
        UserDefaultType,
        AssemblyFileVersion,
        AssemblyProductVersion,
        ErrorCategory,
        ErrorValue,
        ProductName,
        ErrorMessage,
        // The names the Reporting Web Suite (012) uses for the same parameters.
        Username = UserId,
        WindowsID = WindowsId,
        DefaultValue = UserDefaultValue,
        DefaultType = UserDefaultType
    }
}

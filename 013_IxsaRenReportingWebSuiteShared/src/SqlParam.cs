namespace IxsaRen.Reporting.WebSuite.Shared {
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
        ErrorMessage
    }
}

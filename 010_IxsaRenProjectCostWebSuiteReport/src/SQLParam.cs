namespace IxsaRen.ProjectCost.WebSuite.Reporting.Shared
{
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

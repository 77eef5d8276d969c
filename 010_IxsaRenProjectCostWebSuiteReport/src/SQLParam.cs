namespace IxsaRen.ProjectCost.WebSuite.Reporting.Shared
{
    /// <summary>
    /// Each alias shares a value with a primary name, so names and values do not map one-to-one in
    /// ToString or GetNames.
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
        // The names the ProjectCost reporting API (009) uses for the same parameters.
        UserID = UserId,
        WindowsID = WindowsId,
        Default = UserDefaultValue,
        DefaultType = UserDefaultType
    }
}

namespace IxsaRen.ReportIntegration.DxReporting
{
    /// <summary>
    /// The report manager's SQL over the company table de00901 (one row per report layout).
    /// </summary>
    internal static class ReportSql
    {
        /// <summary>
        /// Every report; zGuid comes first, as the loaded table's primary key.
        /// </summary>
        internal const string SelectAll = @"SELECT zGuid, zReportName, zReportDescription, zReportTypeDDL, zReportOwnerDDL, zWebEnabled, zOrigGuid, zCreatedDate, zDateModified, zPicture, zUserLastModified FROM [dbo].[de00901] ORDER BY zReportName";

        internal const string ImportReport = @"INSERT INTO [dbo].[de00901] (zGuid, zReportName, zReportDescription, zReportTypeDDL, zReportOwnerDDL, zWebEnabled, zOrigGuid, zCreatedDate, zDateModified, zPicture, zUserLastModified) VALUES (@Guid, @ReportName, @ReportDescription, @ReportType, @ReportOwner, @WebEnabled, @OrigGuid, CONVERT(DATE, GETDATE()), CONVERT(DATE, GETDATE()), @ReportDefenition, @UserLastModified)";

        internal const string UpdateReportAndBytes = @"UPDATE [dbo].[de00901] SET zReportName = @ReportName, zReportDescription = @ReportDescription, zReportTypeDDL = @ReportType, zReportOwnerDDL = @ReportOwner, zWebEnabled = @WebEnabled, zOrigGuid = @OrigGuid, zDateModified = CONVERT(DATE, GETDATE()), zPicture = @ReportDefenition, zUserLastModified = @UserLastModified WHERE zGuid = @Guid";
    }
}

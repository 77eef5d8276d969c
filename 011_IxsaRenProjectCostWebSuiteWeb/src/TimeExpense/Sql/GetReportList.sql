EXEC [dbo].[sp_GetReportList] @UserID = @UserID;

EXEC [dbo].[sp_GetWeekSummary_SecurityFunction] @UserID = @UserID, @StartDate = @StartDate, @ProjectSecurityEnabled = @ProjectSecurityEnabled;

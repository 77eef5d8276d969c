EXEC [dbo].[sp_GetWeekSummary_SecurityView] @UserID = @UserID, @StartDate = @StartDate, @ProjectSecurityEnabled = @ProjectSecurityEnabled;

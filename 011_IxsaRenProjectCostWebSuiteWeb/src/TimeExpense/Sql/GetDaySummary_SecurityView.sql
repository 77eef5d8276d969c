EXEC [dbo].[sp_GetDaySummary_SecurityView] @UserID = @UserID, @TransactionDate = @TransactionDate, @ProjectSecurityEnabled = @ProjectSecurityEnabled;

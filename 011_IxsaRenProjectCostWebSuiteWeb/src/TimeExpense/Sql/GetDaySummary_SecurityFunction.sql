EXEC [dbo].[sp_GetDaySummary_SecurityFunction] @UserID = @UserID, @TransactionDate = @TransactionDate, @ProjectSecurityEnabled = @ProjectSecurityEnabled;

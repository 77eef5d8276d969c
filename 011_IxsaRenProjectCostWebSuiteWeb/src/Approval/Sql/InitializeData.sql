EXEC [dbo].[sp_InitializeData] @ProcessUserID = @ProcessUserID;

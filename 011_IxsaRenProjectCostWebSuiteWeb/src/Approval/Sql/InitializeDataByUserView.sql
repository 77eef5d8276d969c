EXEC [dbo].[sp_InitializeDataByUserView] @ProcessUserID = @ProcessUserID;

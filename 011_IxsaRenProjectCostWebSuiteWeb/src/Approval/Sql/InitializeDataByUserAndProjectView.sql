EXEC [dbo].[sp_InitializeDataByUserAndProjectView] @ProcessUserID = @ProcessUserID;

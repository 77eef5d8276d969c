EXEC [dbo].[sp_InitializeDataByProjectView] @ProcessUserID = @ProcessUserID;

EXEC [dbo].[sp_InitializeDataByProjectFunction] @ProcessUserID = @ProcessUserID;

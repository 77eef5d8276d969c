EXEC [dbo].[sp_InitializeDataByUserAndProjectFunction] @ProcessUserID = @ProcessUserID;

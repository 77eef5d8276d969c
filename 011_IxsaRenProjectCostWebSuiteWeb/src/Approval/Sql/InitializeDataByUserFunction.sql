EXEC [dbo].[sp_InitializeDataByUserFunction] @ProcessUserID = @ProcessUserID;

EXEC [dbo].[sp_GetTasks_SecurityView] @UserID = @UserID, @ProjectNumber = @ProjectNumber;

EXEC [dbo].[sp_GetTasks_SecurityFunction] @UserID = @UserID, @ProjectNumber = @ProjectNumber;

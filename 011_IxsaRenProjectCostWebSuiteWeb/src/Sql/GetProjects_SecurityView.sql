EXEC [dbo].[sp_GetProjects_SecurityView] @UserID = @UserID;

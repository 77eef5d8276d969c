EXEC [dbo].[sp_GetProjects_SecurityFunction] @UserID = @UserID;

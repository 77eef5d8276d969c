EXEC [dbo].[sp_GetLoginUser] @UserID = @UserID;

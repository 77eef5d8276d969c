EXEC [dbo].[sp_ChangePassword] @UserID = @UserID, @UserPassword = @UserPassword;

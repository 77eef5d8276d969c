EXEC [dbo].[sp_UpdateLastLoginDate] @UserID = @UserID;

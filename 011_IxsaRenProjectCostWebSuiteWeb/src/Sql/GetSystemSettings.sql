EXEC [dbo].[sp_GetSystemSettings]
		@UserId							= @UserId;

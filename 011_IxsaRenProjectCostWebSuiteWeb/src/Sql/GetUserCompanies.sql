EXEC [dbo].[sp_GetUserCompanies]
		 @UserId						= @UserId;

EXEC [dbo].[sp_GetCommonRegistrationInfo]
		@UserId							= @UserId
		,@OrganizationNumber			= @OrganizationNumber;

EXEC [dbo].[sp_SaveLastUsedCompany]
		@UserId							= @UserId
		,@OrganizationNumber			= @OrganizationNumber;

EXEC [dbo].[sp_GetUserHierarchy]
		@OlympicRegistrationIdentifier	= @OlympicRegistrationIdentifier
		,@Approvers						= @Approvers;

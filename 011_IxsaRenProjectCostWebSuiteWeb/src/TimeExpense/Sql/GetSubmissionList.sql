EXEC [dbo].[sp_GetSubmissionList]
		@RequestingUser					= @RequestingUser
		,@RequestedTime					= @RequestedTime
		,@OlympicRegistrationIdentifier	= @OlympicRegistrationIdentifier;

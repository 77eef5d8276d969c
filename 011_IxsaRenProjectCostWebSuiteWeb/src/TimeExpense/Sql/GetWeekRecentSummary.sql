EXEC [dbo].[sp_GetWeekRecentSummary]
		@RequestedTime					= @RequestedTime
		,@RequestingUser				= @RequestingUser
		,@OlympicRegistrationIdentifier	= @OlympicRegistrationIdentifier;

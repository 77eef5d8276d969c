EXEC [dbo].[sp_GetDayRecentSummary]
		@OlympicRegistrationIdentifier	= @OlympicRegistrationIdentifier
		,@RequestedTime					= @RequestedTime
		,@RequestingUser				= @RequestingUser;

EXEC [dbo].[sp_GetWeekSummary]
		@UserNumbers					= @UserNumbers
		,@Date							= @Date
		,@RequestedTime					= @RequestedTime
		,@RequestingUser				= @RequestingUser
		,@OlympicRegistrationIdentifier	= @OlympicRegistrationIdentifier;

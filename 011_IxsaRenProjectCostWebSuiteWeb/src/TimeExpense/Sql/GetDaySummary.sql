EXEC [dbo].[sp_GetDaySummary]
	@UserNumbers					= @UserNumbers
	,@Date							= @Date
	,@RequestedTime					= @RequestedTime
	,@RequestingUser				= @RequestingUser
	,@OlympicRegistrationIdentifier	= @OlympicRegistrationIdentifier
	;

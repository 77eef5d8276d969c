EXEC [dbo].[sp_GetTransaction]
	@RequestedTime					= @RequestedTime
	,@RequestingUser				= @RequestingUser
	,@OlympicRegistrationIdentifier	= @OlympicRegistrationIdentifier
	,@Identifier					= @Identifier;

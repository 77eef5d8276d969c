EXEC [dbo].[sp_DeleteTransaction]
		@RequestingUser					= @RequestingUser
		,@RequestedTime					= @RequestedTime
		,@OlympicRegistrationIdentifier = @OlympicRegistrationIdentifier
		,@Identifier					= @Identifier;

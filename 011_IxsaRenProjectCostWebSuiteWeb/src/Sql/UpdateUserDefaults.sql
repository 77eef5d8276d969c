EXEC [dbo].[sp_UpdateUserDefaults]
	   @OlympicRegistrationIdentifier	= @OlympicRegistrationIdentifier
	   ,@Version						= @Version
	   ,@AccountCode					= @AccountCode
	   ,@ApplicationName				= @ApplicationName
	   ,@TransactionIdentifier			= @TransactionIdentifier
	   ,@RequestedTime					= @RequestedTime
	   ,@RequestingUser					= @RequestingUser
	;

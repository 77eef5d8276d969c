EXEC [dbo].[sp_DeleteAllAttachments]
	   @Identifier						= @Identifier
	   ,@Version						= @Version
	   ,@ApplicationName				= @ApplicationName
	   ,@TransactionIdentifier			= @TransactionIdentifier
	   ,@RequestedTime					= @RequestedTime
	   ,@RequestingUser					= @RequestingUser
	   ,@OlympicRegistrationIdentifier	= @OlympicRegistrationIdentifier
	;

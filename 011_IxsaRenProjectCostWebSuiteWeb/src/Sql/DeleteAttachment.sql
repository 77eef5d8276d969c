EXEC [dbo].[sp_DeleteAttachment]
	   @Identifier						= @Identifier
	   ,@Version						= @Version
	   ,@ApplicationName				= @ApplicationName
	   ,@TransactionIdentifier			= @TransactionIdentifier
	   ,@RequestedTime					= @RequestedTime
	   ,@RequestingUser					= @RequestingUser
	   ,@OlympicRegistrationIdentifier	= @OlympicRegistrationIdentifier
;

EXEC [dbo].[sp_GetAttachmentPart]
	   @Identifier						= @Identifier
	   ,@Version						= @Version
	   ,@ApplicationName				= @ApplicationName
	   ,@TransactionIdentifier			= @TransactionIdentifier
	   ,@RequestedTime					= @RequestedTime
	   ,@RequestingUser					= @RequestingUser
	   ,@OlympicRegistrationIdentifier	= @OlympicRegistrationIdentifier
;
